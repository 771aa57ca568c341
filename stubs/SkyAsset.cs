// Stand-in for the sky asset's classes that src/ uses beside TOD_Parameters.cs: the weather
// component and the enums, with only the members that src/ names. It draws no sky.
using UnityEngine;

public enum TOD_WeatherType { Clear, Storm }
public enum TOD_HorizonType { }
public enum TOD_StarsPositionType { Rotating }
public enum TOD_FogType { Color }
public enum TOD_AmbientType { Color }
public enum TOD_ReflectionType { }

public class TOD_Weather : MonoBehaviour
{
    public TOD_WeatherType Weather;
}
