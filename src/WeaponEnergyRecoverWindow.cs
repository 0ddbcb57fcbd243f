/*
 * Refreshes the energy recovery scroll view each time the window opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponEnergyRecoverWindow : UIWindowBase
{
    public WeaponEnergyScrollView eneryScrollView;

    private void Start()
    {
        
    }

    public override void OnOpen(object[] objs)
    {
        eneryScrollView.RefreshDisplay();
    }

}
