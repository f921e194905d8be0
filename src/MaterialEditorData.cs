/// <summary>
/// A material editor entry: the material and its original and new shader.
/// </summary>
public class MaterialEditorData
{
    public string MaterialPath, MaterialOrgShader, MaterialNewShader, Des, Lock;
}
