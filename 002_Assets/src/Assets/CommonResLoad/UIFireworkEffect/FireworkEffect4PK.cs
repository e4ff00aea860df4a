/*
 * Shows the base firework sequence only at the upper position; a false argument shows nothing.
 */
using UnityEngine;

public class FireworkEffect4PK : FireworkEffectBase
{
    #region ABOUT FUNCTION
    public override void ShowEffect(bool _isUp)
    {
        if (_isUp)
        {
            base.ShowEffect(_isUp);
        }
    }
    #endregion
}
