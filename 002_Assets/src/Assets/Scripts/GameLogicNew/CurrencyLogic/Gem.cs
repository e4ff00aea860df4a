/// <summary>
/// A CurrencyTypeValuePair fixed to CURRENCY_TYPE.GEM that takes only its starting amount.
/// </summary>
public class Gem : CurrencyTypeValuePair
{
    public Gem(int _currencyValue)
        : base(CURRENCY_TYPE.GEM, _currencyValue)
    {

    }
}
