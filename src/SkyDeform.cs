/*
 * Holds one skybox change step: a type, a duration, a target colour and a rate, either passed in
 * directly or parsed from text.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 天空盒变化.
/// </summary>
public class SkyDeform {
	public int Type;
	public float Time;
	public Color C4;
	public float V4Speed;
	public SkyDeform(int _type,float _time,Color _v4,float _v4Speed){
		Type = _type;
		Time = _time;
		C4 = _v4;
		V4Speed = _v4Speed;
	}
	/// <summary>
	/// Parses "type:time:r*g*b*a:speed", for example "1:3:1*0.5*0*1:0.2". Any count of sections
	/// other than four gives the defaults Type 0, Time 100, white and rate 0.1. A colour section
	/// without four components sets only C4 to white. Non-numeric fields throw.
	/// </summary>
	public SkyDeform(string _str){
		string[] parts = _str.Split(':');
		if(parts.Length == 4){
			Type = int.Parse(parts[0]);
			Time = float.Parse(parts[1], CultureInfo.InvariantCulture);
			V4Speed = float.Parse(parts[3], CultureInfo.InvariantCulture);
			string[] components = parts[2].Split('*');
			if(components.Length == 4){
				C4 = new Color(float.Parse(components[0], CultureInfo.InvariantCulture),float.Parse(components[1], CultureInfo.InvariantCulture),float.Parse(components[2], CultureInfo.InvariantCulture),float.Parse(components[3], CultureInfo.InvariantCulture));
			}else{
				C4 = Color.white;
			}
		}else{
			Type = 0;
			Time = 100;
			C4 = Color.white;
			V4Speed = 0.1f;
		}
	}
}
