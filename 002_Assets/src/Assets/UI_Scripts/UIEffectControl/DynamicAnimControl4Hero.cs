/*
 * Supplies the clip key for a hero: the first read builds "Role" followed by the sibling Hero's
 * HeroType and caches it, so the hero type is sampled only once.
 */
using UnityEngine;

[RequireComponent(typeof(Hero))]
public class DynamicAnimControl4Hero : DynamicAnimControl
{
    Hero _curHero;
    protected Hero curHero
    {
        get
        {
            if (null == _curHero)
            {
                _curHero = GetComponent<Hero>();
            }
            return _curHero;
        }
    }

    string _curKey;
    protected override string curKey
    {
        get
        {
            if (_curKey == null)
            {
                _curKey = "Role" + curHero.HeroType;
            }
            return _curKey;
        }
    }
}
