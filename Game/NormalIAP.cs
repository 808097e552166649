/*
 * Gem-pack purchase whose reward amount is kept encrypted with SecureInt. Claiming it adds that
 * many gems to the player.
 */
using UnityEngine;
[System.Serializable]
public class NormalIAP : IAP {
    public Sprite Icone;
    public int Amount;

    public NormalIAP() : base(IAPModel.GemPack) { }


    protected override void OnClaimed() {
        Player.AddCredit(Currency.GemSack(GetRewardAmount()));
    }

    public void SetNewAmount(int amount) {
        // Amount holds the encrypted form, and GetRewardAmount decrypts it.
        this.Amount = SecureInt.Encrypt(amount);
    }

    public int GetRewardAmount() {
        return SecureInt.Decrypt(this.Amount);
    }

    public void SetBasicData() {
        // Turns the plain Amount set in data into its encrypted form, which GetRewardAmount relies
        // on.
        Amount = SecureInt.Encrypt(Amount);
    }
}
