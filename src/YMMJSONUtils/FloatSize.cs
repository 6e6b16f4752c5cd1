/*
 * Two float widths, double as zero and single as one.
 */
namespace YMMJSONUtils {
	public enum FloatSize {
		Double = 0,
		Single = 1
	}
}
