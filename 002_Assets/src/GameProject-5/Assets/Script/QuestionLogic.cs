/*
 * Holds one public flag, BoxAnimPlaying; the private constructor keeps other classes from creating
 * instances.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class QuestionLogic
{
    private QuestionLogic() { }

    public bool BoxAnimPlaying;
}
