/*
 * Holds one shader change step: a type, a duration, a four-value target and a rate, either passed
 * in directly or parsed from text.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 着色器变化.
/// </summary>
public class ShaderDeform {
	public int Type;
	public float Time;
	public Vector4 V4;
	public float V4Speed;
	public ShaderDeform(int _type,float _time,Vector4 _v4,float _v4Speed){
		Type = _type;
		Time = _time;
		V4 = _v4;
		V4Speed = _v4Speed;
	}
	/// <summary>
	/// Parses "type:time:x*y*z*w:speed", for example "2:1.5:0*0.5*1*1:0.2". Any count of sections
	/// other than four gives the defaults Type 0, Time 100, V4 zero and rate 0.1. A vector section
	/// without four components zeroes only V4. Non-numeric fields throw.
	/// </summary>
	public ShaderDeform(string _str){
		string[] parts = _str.Split(':');
		if(parts.Length == 4){
			Type = int.Parse(parts[0]);
			Time = float.Parse(parts[1], CultureInfo.InvariantCulture);
			V4Speed = float.Parse(parts[3], CultureInfo.InvariantCulture);
			string[] components = parts[2].Split('*');
			if(components.Length == 4){
				V4 = new Vector4(float.Parse(components[0], CultureInfo.InvariantCulture),float.Parse(components[1], CultureInfo.InvariantCulture),float.Parse(components[2], CultureInfo.InvariantCulture),float.Parse(components[3], CultureInfo.InvariantCulture));
			}else{
				V4 = Vector4.zero;
			}
		}else{
			Type = 0;
			Time = 100;
			V4 = Vector4.zero;
			V4Speed = 0.1f;
		}
	}
}
