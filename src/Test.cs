/*
 * Holds inspector-assigned UI images and textures; its Start and Update methods do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Test : MonoBehaviour {
    public Image imageNum;

    public Image imageFrame;

    public Image image;
    public Texture2D frameTex;

    public List<Texture2D> lstNumTex;

    private float m_fNumTexWidth;

	void Start ()
    {

	}

	
	void Update ()
    {
	
	}
}
