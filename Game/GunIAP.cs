/*
 * When a gun's in-app purchase is claimed, unlocks that gun at level 1 unless it is already
 * unlocked, which also fires GunManager's upgrade handling.
 */
using System;

[Serializable]
public class GunIAP : IAP
{
    public GunType TypeOfGun;

    public GunIAP() : base(IAPModel.Gun) { }

    protected override void OnClaimed()
    {
        Gun gun = GunManager.Instance.GetGunWithType(TypeOfGun);
        if(gun.Locked)
        {
            gun.BasicData.ChangeLevel(1);
        }
    }
}
