using UnityEngine.EventSystems;

// свайпы забега: те же, что в обучении, но разрешены все направления
public class TestSwipe : TestSwipeTutor, IDragHandler
{
    public new void OnDrag(PointerEventData eventData)
    {
        leftSwipe = true;
        rightSwipe = true;
        jumpSwipe = true;
        base.OnDrag(eventData);
    }

    //возврат на среднюю дорожку
    public void SetMiddlePosition()
    {
        Restart();
    }
}
