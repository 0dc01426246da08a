namespace OG
{
    // in the order AudioEvents lists its clips: the UI sounds AE_MenuSelect..AE_MenuBack come first
    public enum EAudioEvent
    {
        AE_MenuSelect,
        AE_MenuCancel,
        AE_MenuBack,
        AE_Coin,
        AE_BigCoin,
        AE_Crashed,
        AE_Bollard,
        AE_Jump,
        AE_ChangeArea,
        AE_Special,
        AE_Bike,
        AE_Skateboard,
        AE_CashUp,
        AE_CashEnd
    }
}
