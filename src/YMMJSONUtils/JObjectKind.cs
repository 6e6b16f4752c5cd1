/*
 * Kinds of JSON value: object, array, string, number, boolean, null.
 */
namespace YMMJSONUtils {
	public enum JObjectKind {
		Object = 0,
		Array = 1,
		String = 2,
		Number = 3,
		Boolean = 4,
		Null = 5
	}
}
