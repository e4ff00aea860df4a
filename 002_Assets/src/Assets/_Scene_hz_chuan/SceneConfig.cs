/*
 * Holds one scene's look settings, parsed from a single comma-separated record: weather and
 * road-shape enums, fog color and range, two material colors with scale and offset values, three
 * ambient colors, bloom values and a cloud color. Init fills the private fields by column position
 * and skips any column that is empty. It returns the same instance, so construction and parsing
 * chain in one expression. Colors arrive as "R|G|B" byte triples and become Unity Colors in the
 * 0–1 range. ToString writes the current values back out as one tab-separated line.
 */
using UnityEngine;
using System.Globalization;

public class SceneConfig : IClassInit<SceneConfig>
{

    private WeatherType _weatherType;
    public WeatherType WeatherType
    {
        get
        {
            return _weatherType;
        }
        set
        {
            _weatherType = value;
        }
    }
    private RoadShapeType _sceneType;
    public RoadShapeType SceneType
    {
        get
        {
            return _sceneType;
        }
        set
        {
            _sceneType = value;
        }
    }
    private Color _fogColor;
    public Color FogColor
    {
        get
        {
            return _fogColor;
        }
        set
        {
            _fogColor = value;
        }
    }
    /// <summary>
    /// Whole numbers only: int.Parse rejects a value such as "12.5" with a FormatException, unlike
    /// the float columns further down.
    /// </summary>
    private int _fogStart;
    public int FogStart
    {
        get
        {
            return _fogStart;
        }
        set
        {
            _fogStart = value;
        }
    }
    private int _fogEnd;
    public int FogEnd
    {
        get
        {
            return _fogEnd;
        }
        set
        {
            _fogEnd = value;
        }
    }
    private Color _matColorA;
    public Color MatColorA
    {
        get
        {
            return _matColorA;
        }
        set
        {
            _matColorA = value;
        }
    }
    private Color _matColorB;
    public Color MatColorB
    {
        get
        {
            return _matColorB;
        }
        set
        {
            _matColorB = value;
        }
    }
    private float _matScale;
    public float MatScale
    {
        get
        {
            return _matScale;
        }
        set
        {
            _matScale = value;
        }
    }
    private float _upMatScale;
    public float UpMatScale
    {
        get
        {
            return _upMatScale;
        }
        set
        {
            _upMatScale = value;
        }
    }
    private float _matOffset;
    public float MatOffset
    {
        get
        {
            return _matOffset;
        }
        set
        {
            _matOffset = value;
        }
    }
    private Color _AmbSkyColor;
    public Color AmbSkyColor
    {
        get
        {
            return _AmbSkyColor;
        }
        set
        {
            _AmbSkyColor = value;
        }
    }
    private Color _AmbEquatorColor;
    public Color AmbEquatorColor
    {
        get
        {
            return _AmbEquatorColor;
        }
        set
        {
            _AmbEquatorColor = value;
        }
    }
    private Color _AmbGroundColor;
    public Color AmbGroundColor
    {
        get
        {
            return _AmbGroundColor;
        }
        set
        {
            _AmbGroundColor = value;
        }
    }
    private float _BloomThreshold;
    public float BloomThreshold
    {
        get
        {
            return _BloomThreshold;
        }
        set
        {
            _BloomThreshold = value;
        }
    }
    private float _BloomIntensity;
    public float BloomIntensity
    {
        get
        {
            return _BloomIntensity;
        }
        set
        {
            _BloomIntensity = value;
        }
    }
    private Color _BigCloudColor;
    public Color BigCloudColor
    {
        get
        {
            return _BigCloudColor;
        }
        set
        {
            _BigCloudColor = value;
        }
    }

    /// <summary>
    /// Expects at least 16 columns. A record with fewer throws IndexOutOfRangeException at the
    /// first missing index, after the earlier columns have already been assigned. A null _param
    /// throws before anything is set. Columns map in order to the properties above, so inserting a
    /// column shifts every later one.
    /// </summary>
    public SceneConfig Init(string _param)
    {
        // Plain comma split with no quoting, so no column, not even a color, can contain a comma.
        // Columns past index 15 are ignored.
        var strSplit = _param.Split(',');
        // An empty column keeps the field's current value. On a fresh instance that is the type
        // default: enum zero, 0, or a Color of (0,0,0,0).
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _weatherType = strSplit[0].Convert2EnumType<WeatherType>();
        }
        if (!string.IsNullOrEmpty(strSplit[1]))
        {
            _sceneType = strSplit[1].Convert2EnumType<RoadShapeType>();
        }
        if (!string.IsNullOrEmpty(strSplit[2]))
        {
            var tmpArray = strSplit[2].Split('|');
            // Each channel is an integer byte divided by 255, so "255|128|0" gives (1, 0.502, 0),
            // with alpha 1 from the three-argument constructor. Fewer than three parts throws, a
            // fourth part is ignored, and values above 255 give channels over 1.
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _fogColor = color;
        }
        if (!string.IsNullOrEmpty(strSplit[3]))
        {
            _fogStart = int.Parse(strSplit[3]);
        }
        if (!string.IsNullOrEmpty(strSplit[4]))
        {
            _fogEnd = int.Parse(strSplit[4]);
        }
        if (!string.IsNullOrEmpty(strSplit[5]))
        {
            var tmpArray = strSplit[5].Split('|');
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _matColorA = color;
        }
        if (!string.IsNullOrEmpty(strSplit[6]))
        {
            var tmpArray = strSplit[6].Split('|');
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _matColorB = color;
        }
        if (!string.IsNullOrEmpty(strSplit[7]))
        {
            // Floats are read with the invariant culture, so the decimal separator must be a dot
            // on every device locale: "1.5" gives 1.5.
            _matScale = float.Parse(strSplit[7], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[8]))
        {
            _upMatScale = float.Parse(strSplit[8], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[9]))
        {
            _matOffset = float.Parse(strSplit[9], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[10]))
        {
            var tmpArray = strSplit[10].Split('|');
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _AmbSkyColor = color;
        }
        if (!string.IsNullOrEmpty(strSplit[11]))
        {
            var tmpArray = strSplit[11].Split('|');
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _AmbEquatorColor = color;
        }
        if (!string.IsNullOrEmpty(strSplit[12]))
        {
            var tmpArray = strSplit[12].Split('|');
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _AmbGroundColor = color;
        }
        if (!string.IsNullOrEmpty(strSplit[13]))
        {
            _BloomThreshold = float.Parse(strSplit[13], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[14]))
        {
            _BloomIntensity = float.Parse(strSplit[14], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[15]))
        {
            var tmpArray = strSplit[15].Split('|');
            var color = new Color(int.Parse(tmpArray[0]) / 255.0f, int.Parse(tmpArray[1]) / 255.0f, int.Parse(tmpArray[2]) / 255.0f);
            _BigCloudColor = color;
        }
        // Returning this lets a caller write new SceneConfig().Init(line) in one expression.
        return this;
    }


 

	/// <summary>
	/// Output is tab-separated and shows colors in Unity's own RGBA text form, so it cannot be fed
	/// back into Init, which expects commas and R|G|B bytes.
	/// </summary>
	public override string ToString ()
	{
		return this.WeatherType + "\t" + this.SceneType + "\t" + FogColor + "\t" + FogStart + "\t" + FogEnd + "\t" + MatColorA + "\t" + MatColorB + "\t" + MatScale + "\t" + UpMatScale + "\t" + MatOffset + "\t" + AmbSkyColor + "\t" + AmbEquatorColor + "\t" + AmbGroundColor + "\t" + BloomThreshold + "\t" + BloomIntensity + "\t" + BigCloudColor;
	}
}
