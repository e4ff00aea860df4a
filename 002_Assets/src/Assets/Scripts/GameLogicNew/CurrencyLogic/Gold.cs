/// <summary>
/// A CurrencyTypeValuePair fixed to CURRENCY_TYPE.GOLD that takes only its starting amount.
/// </summary>
public class Gold : CurrencyTypeValuePair
{
    public Gold(int _currencyValue)
        : base(CURRENCY_TYPE.GOLD, _currencyValue)
    {

    }
}
