using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Jobs P1 to P5: the colouring game from its own scene.</summary>
public class PixelTests : SceneTest
{
    // Piece 0 ("1" in the save) is 2 x 2: blue bottom row, red top row; its canvas (600 units) fills
    // the screen's middle, one pixel per 300 units. Piece 2 is the same size, piece 4 is paid.
    const string Blue = "400 200", Blue2 = "880 200", Red = "400 500", Red2 = "880 500";
    static readonly Color Grey = new Color(0xc3 / 255f, 0xc3 / 255f, 0xc3 / 255f);
    static readonly List<Color> Done = new List<Color> { Color.blue, Color.blue, new Color(1f, 0f, 0f), new Color(1f, 0f, 0f) };

    public PixelTests()
    {
        // A fresh process: the colouring save's folder is static.
        typeof(LocalDataBase<PlayerData>).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Forget();
    }
    // The save singleton as a new process has it: nothing until the start loads the file.
    static void Forget() { typeof(PlayerData).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }

    // A save as the painting writes it, then forgotten until the start loads it.
    static void Seed(string name, List<Color> colors, bool finished)
    {
        PlayerData.Instance.Load();
        SaveImageData data = new SaveImageData { name = name, width = 2, height = 2 };
        data.SetLstColor(colors);
        PlayerData.Instance.SetSaveImageData(data);
        PlayerData.Instance.SetUseImageName(name);
        if (finished) PlayerData.Instance.SaveFinishName(name);
        PlayerData.Instance.Save();
        Forget();
    }
    static Color Pixel(int x, int y) { return ((Texture2D)PixelManage.Instance.pPixelFillingColor.pRawImage.texture).GetPixel(x, y); }
    static void Open(string picture, string piece)
    {
        Do("click MainPanel/View/Viewport/Content/" + picture);
        Do("click BigTexturePanel/View/Viewport/Content/" + piece);
        Do("wait 0.2");
    }
    static void Paint(params string[] points) { foreach (string p in points) { Do("tap " + p); Do("wait 0.1"); } }
    static void PickColor(int n) { Do("click ColorView/Viewport/Content/" + n); }

    /// <summary>P1: the list from the picture data and the save: lock, finished and progress marks.</summary>
    [Fact]
    public void PictureListShowsLockFinishedAndProgressMarks()
    {
        Seed("1", Done, true);
        Seed("3", new List<Color> { new Color(0f, 1f, 0f), Color.gray, Color.gray, Color.gray }, false);
        string main = Start("Pixel");
        Assert.Contains("10 (0.0, 0.0) texture=12\n", main.Replace("\r", ""));
        Assert.Contains("20 (0.0, 0.0) texture=22\n              ImageDiamond", main.Replace("\r", ""));
        Assert.Contains("3 (0.0, 0.0) texture=2x2", Do("screen CollectView"));

        Do("click MainPanel/View/Viewport/Content/10");
        string list = Do("screen BigTexturePanel").Replace("\r", "");
        // Piece 0 finished (frame 03 and tick), piece 2 grey frame with its saved pixels, composite not done.
        Assert.Contains("0 (18.0, 0.0) texture=03\n          ImageFinish (0.0, 0.0)\n          Image (0.0, 0.0) texture=2x2", list);
        Assert.Contains("2 (363.0, 0.0) texture=02\n          Image (0.0, 0.0) texture=2x2", list);
        Assert.Contains("10 (0.0, 0.0) texture=12", list);
        Assert.DoesNotContain("ImageDiamond", list);
        // Back and another picture: only its composite is shown.
        Do("click BigTexturePanel/BackBtn");
        Do("click MainPanel/View/Viewport/Content/20");
        Assert.DoesNotContain("texture=12", Do("screen ImageBGParent"));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>P2: long press fills, drag pans, pinch zooms; after a restart the piece goes on from its save.</summary>
    [Fact]
    public void PaintingFillsPansZoomsAndGoesOnAfterRestart()
    {
        Start("Pixel");
        Open("10", "0");
        Assert.Equal(Grey, Pixel(0, 1));
        Do("drag " + Blue + " " + Blue + " 0.5");
        Do("wait 0.1");
        Assert.Equal(Color.blue, Pixel(0, 0));
        Assert.Equal(Color.blue, PlayerData.Instance.GetSaveImageData("1").GetLstColor()[0]);

        Transform parent = GameObject.Find("CreateParent").transform;
        Do("drag 640 360 840 360 0.5");
        Do("wait 0.1");
        Assert.True(parent.localPosition.x > 50f, "the drag pans the canvas: " + parent.localPosition);
        Do("pinch 640 360 100 300 0.5");
        Do("wait 0.1");
        Assert.True(parent.localScale.x > 1.5f, "the pinch zooms: " + parent.localScale);
        // Neither paints: the pixel under the drag keeps its grey.
        Assert.Equal(Grey, Pixel(1, 1));
        Assert.Empty(ScenePlayer.Errors);

        // A restart: the list shows the progress; go on, paint the rest, the piece is finished.
        string output = RunHost("Pixel", "wait 0.5", "screen CollectView",
            "click MainPanel/View/Viewport/Content/10", "click BigTexturePanel/View/Viewport/Content/0", "screen SelectPanel",
            "click ContinueBtn", "wait 0.2", "tap " + Blue2, "wait 0.1", "click ColorView/Viewport/Content/2",
            "tap " + Red, "wait 0.1", "tap " + Red2, "wait 0.1", "click ColorPanel/BackBtn", "screen BigTexturePanel").Replace("\r", "");
        Assert.Contains("1 (0.0, 0.0) texture=2x2", output);
        Assert.Contains("ContinueBtn", output);
        Assert.Contains("0 (18.0, 0.0) texture=03\n          ImageFinish", output);
    }

    /// <summary>P3: a 3D model: long press and tap paint its cubes, drag turns it, pinch zooms, colours kept.</summary>
    [Fact]
    public void ModelColouringPaintsTurnsZoomsAndKeepsColours()
    {
        Start("Pixel");
        Do("click ModelView/Viewport/Content/1");
        Do("wait 0.2");
        Assert.Null(ScenePlayer.FindActive("MainPanel"));
        Transform model = GameObject.Find("PixelFillingModel/Model").transform;
        // One unit is 120 screen points (orthographic size 3): cube 0 at x -1, cube 1 at x 1.
        Do("drag 520 360 520 360 0.5");
        Do("click ColorView/Viewport/Content/2");
        Do("tap 760 360");
        Do("wait 0.1");
        Assert.Equal(new Color(1f, 0f, 0f), model.Find("0").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Color.blue, model.Find("1").GetComponent<MeshRenderer>().material.color);

        Do("drag 640 650 700 650 0.5");
        Assert.NotEqual(Quaternion.identity, model.rotation);
        Do("pinch 640 360 100 300 0.5");
        Assert.True(model.localScale.x > 1.5f, "the pinch zooms: " + model.localScale);

        // Back and open again: the colours come from the save.
        Do("click ColorPanel/BackBtn");
        Do("wait 0.1");
        Do("click ModelView/Viewport/Content/1");
        Do("wait 0.1");
        Assert.Equal(Color.blue, GameObject.Find("PixelFillingModel/Model/1").GetComponent<MeshRenderer>().material.color);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>P4: a paid piece asks for payment; unpaid it stays locked, a paid answer unlocks it.</summary>
    [Fact]
    public void PaidPieceStaysLockedUntilPaid()
    {
        Start("Pixel");
        Do("click MainPanel/View/Viewport/Content/20");
        Do("click BigTexturePanel/View/Viewport/Content/4");
        Do("click BuyBtn");
        Assert.NotNull(ScenePlayer.FindActive("PayPanel"));
        Assert.NotNull(ScenePlayer.FindActive("BigTexturePanel/View/Viewport/Content/4/ImageDiamond"));
        Assert.Equal(0, PlayerData.Instance.pPayFinish);
        Assert.Null(ScenePlayer.FindActive("ColorPanel"));
        Assert.Null(GameObject.Find("PixelFillingColor"));

        SystemCaller.TestPaid = true;
        try
        {
            Do("click BuyBtn");
        }
        finally
        {
            SystemCaller.TestPaid = false;
        }
        Assert.Null(ScenePlayer.FindActive("PayPanel"));
        Assert.Null(ScenePlayer.FindActive("ImageDiamond"));
        Assert.Equal(1, PlayerData.Instance.pPayFinish);
        Do("click BigTexturePanel/View/Viewport/Content/4");
        Assert.NotNull(GameObject.Find("PixelFillingColor"));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>P5: a collected picture opens the choice; continue keeps its pixels, restart clears them.</summary>
    [Fact]
    public void CollectedPictureOpensItsPicture()
    {
        Seed("3", new List<Color> { new Color(0f, 1f, 0f), Color.gray, Color.gray, Color.gray }, false);
        Start("Pixel");
        Do("click CollectView/Viewport/Content/3");
        Assert.NotNull(ScenePlayer.FindActive("SelectPanel"));
        Do("click ContinueBtn");
        Do("wait 0.1");
        Assert.Equal(new Color(0f, 1f, 0f), Pixel(0, 0));
        Assert.Null(ScenePlayer.FindActive("MainPanel"));

        Do("click ColorPanel/BackBtn");
        Do("click CollectView/Viewport/Content/3");
        Do("click RestartBtn");
        Do("wait 0.1");
        Assert.Equal(new Color(0xf5 / 255f, 0xf5 / 255f, 0xf5 / 255f), Pixel(0, 0));
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>Finishing needs every pixel right: the last piece completes the composite, a wrong colour undoes it;
    /// taps off the canvas paint nothing.</summary>
    [Fact]
    public void FinishNeedsEveryPixelRightAndAWrongColourUndoesIt()
    {
        Seed("3", new List<Color> { new Color(0f, 1f, 0f), new Color(0f, 1f, 0f), new Color(1f, 0f, 0f), new Color(1f, 0f, 0f) }, true);
        Start("Pixel");
        Open("10", "0");
        Paint(Blue, Blue2, "100 100", "1200 650");
        PickColor(2);
        Paint(Red);
        Assert.DoesNotContain("1", PlayerData.Instance.lstFinishName);
        Paint(Red2);
        Assert.Contains("1", PlayerData.Instance.lstFinishName);
        Do("click ColorPanel/BackBtn");
        string list = Do("screen BigTexturePanel").Replace("\r", "");
        Assert.Contains("10 (0.0, 0.0) texture=11", list);
        Assert.Contains("0 (18.0, 0.0) texture=03\n          ImageFinish", list);

        Do("click BigTexturePanel/View/Viewport/Content/0");
        Do("click ContinueBtn");
        Do("wait 0.1");
        PickColor(2);
        Paint(Blue);
        Assert.Equal(new Color(1f, 0f, 0f), Pixel(0, 0));
        Assert.DoesNotContain("1", PlayerData.Instance.lstFinishName);
        Do("click ColorPanel/BackBtn");
        list = Do("screen BigTexturePanel").Replace("\r", "");
        Assert.Contains("10 (0.0, 0.0) texture=12", list);
        Assert.Contains("0 (18.0, 0.0) texture=01\n          Image (", list);
        Assert.Empty(ScenePlayer.Errors);
    }

    /// <summary>Closing the pay or choice panel starts no painting.</summary>
    [Fact]
    public void ClosedPanelsPaintNothing()
    {
        Seed("1", Done, true);
        Start("Pixel");
        Do("click MainPanel/View/Viewport/Content/20");
        Do("click BigTexturePanel/View/Viewport/Content/4");
        Do("click PayPanel/CloseBtn");
        Do("click BigTexturePanel/BackBtn");
        Do("click MainPanel/View/Viewport/Content/10");
        Do("click BigTexturePanel/View/Viewport/Content/0");
        Do("click SelectPanel/CloseBtn");
        Assert.Null(ScenePlayer.FindActive("PayPanel"));
        Assert.Null(ScenePlayer.FindActive("SelectPanel"));
        Assert.Null(GameObject.Find("PixelFillingColor"));
        Assert.NotNull(ScenePlayer.FindActive("MainPanel/View/Viewport/Content/20/ImageDiamond"));
        Assert.Empty(ScenePlayer.Errors);
    }
}
