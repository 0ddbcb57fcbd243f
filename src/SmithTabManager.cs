/// <summary>
/// Highlights only the first tab at init, subscribes OnSelected, and raises SmithTabSelected for
/// the first tab with param 1. Reset restores the highlight without raising any event.
/// </summary>
public class SmithTabManager : TabManager
{
	protected override void OnInit()
	{
		tabBaseList[0].selectedImage.enabled = true;
		for (int i = 1; i < tabBaseList.Count; i++)
		{
			tabBaseList[i].selectedImage.enabled = false;
		}
        EventManager.RegisterEvent(EventID.SmithTabSelected, OnSelected);
        EventManager.CallEvent(EventID.SmithTabSelected, 1, tabBaseList[0]);
    }

    public void Reset()
	{
		tabBaseList[0].selectedImage.enabled = true;
		for (int i = 1; i < tabBaseList.Count; i++)
		{
			tabBaseList[i].selectedImage.enabled = false;
		}
    }
}
