/*
 * A base for saved data classes in which a subclass T passes itself as T. Each subclass is stored
 * in a file named after its type. Save serialises the public fields with JsonUtility, encrypts
 * them with Rijndael in ECB mode with PKCS7 padding, Base64-encodes the result and writes it. Load
 * reverses those steps and copies every public field into this instance, or writes a fresh file
 * when none exists.
 */
using System;
using System.IO;
using UnityEngine;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;


[Serializable]
public class LocalDataBase<T> where T : LocalDataBase<T>
{
	public LocalDataBase()
	{
		name = typeof(T).Name;
	}

	public string name;

	//初始化存储路径
	static string savePath = Init();

	/// <summary>
	/// Runs once per closed generic type. Mobile builds use persistentDataPath/GameRes. Elsewhere
	/// the folder sits beside Assets, for example /proj/Assets becomes /proj/SaveRes. The folder is
	/// created if missing.
	/// </summary>
	static string Init()
	{
		if (Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)
		{
			savePath = Path.Combine(Application.persistentDataPath, "GameRes");
		}
		else
			savePath = Application.dataPath.Replace("/Assets","/SaveRes");
		
		if (!Directory.Exists(savePath))
		{
			Directory.CreateDirectory(savePath);
		}

		return savePath;
	}


	/// <summary>
	/// 保存数据
	/// </summary>
	public virtual void Save()
	{
		// 获取文件路径
		string fileName = Path.Combine(savePath, name + ".json");

		//先删除里面的数据 再保存
		FileInfo fileInfo = new FileInfo(fileName);
		if (fileInfo.Exists)
		{
			fileInfo.Delete();
		}

	    //存储数据：把当前类（T 的泛型)对象。序列化成json字符串 写入文件里面
		try
		{
			RijndaelManaged rDel = new RijndaelManaged();
			//设置加密秘钥
			rDel.Key = UTF8Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG_00");
			rDel.Mode = CipherMode.ECB;
			rDel.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = rDel.CreateEncryptor();
			//1. 把对象序列化为字符串  (JsonUtility)
			byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(JsonUtility.ToJson(this));

            //returnResult是存储处理位后的字节数组
            byte[] returnResult = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            //2. 字符串 --》 字节数组  --》 写入文件
            byte[] newStr = System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(returnResult, 0, returnResult.Length));
            // Any failure during encryption or writing is only logged, so the caller is not told
            // that the save did not happen.
            Stream sw = fileInfo.Create();
			// 把字节数组写入文件
			sw.Write(newStr, 0, newStr.Length);

			// 释放资源
			sw.Close();
			sw.Dispose();
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    public virtual void Load()
	{
		string fileName = Path.Combine(savePath, name + ".json");

		FileInfo fileInfo = new FileInfo(fileName);
		// Load has no handler around the file read, Base64 decode or decryption, so an unreadable
		// file throws to the caller. A missing file is created by Save from the current values.
		if (fileInfo.Exists)
		{
			Stream fs = fileInfo.Open(FileMode.Open);
			fs.Position = 0;
			StreamReader reader = new StreamReader(fs);
			string Json = reader.ReadToEnd();
			fs.Close();

			//进行解密
			RijndaelManaged rDel = new RijndaelManaged();
			//设置解密秘钥
			rDel.Key = UTF8Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG_00");
			rDel.Mode = CipherMode.ECB;
			rDel.Padding = PaddingMode.PKCS7;
			ICryptoTransform cTransform = rDel.CreateDecryptor();

			//初始化一个变量 来存解密后的数组
			byte[] resultArray = Convert.FromBase64String(Json);
			//创建解密新字节数组
			byte[] EncryptArray = cTransform.TransformFinalBlock(resultArray, 0, resultArray.Length);
			//解密
			Json = UTF8Encoding.UTF8.GetString(EncryptArray);

			fs.Dispose();

			// Blank decrypted text becomes "{}", so FromJson returns an object with default field
			// values.
			if (string.IsNullOrEmpty(Json.Trim()))
				Json = "{}";
			// 把字符串数据 转换为实际的C#对象  
			T data = JsonUtility.FromJson<T>(Json);

			// 把 数据赋值 给成员变量  某些属性会丢失
			Type type = typeof(T);
			// GetFields returns public fields only, including the inherited name. Private fields
			// are not copied into this instance.
			FieldInfo[] Fields = type.GetFields();
			for (int i = 0; i < Fields.Length; i++)
			{
				Fields[i].SetValue(this, Fields[i].GetValue(data));
			}
		}
		else
			Save();
    }
}
