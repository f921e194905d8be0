using UnityEngine;

/// <summary>
/// 杀人榜数据: the name images of the killer (A) and of the car it knocked out (B).
/// </summary>
public class KillerNameData
{
    public Texture ATexture;
    public Texture BTexture;
}
