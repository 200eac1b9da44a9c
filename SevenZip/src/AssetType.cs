/// <summary>
/// Separates 3D model assets (value 0) from 2D UI assets (value 1).
/// </summary>
public enum AssetType
{
    ASSET3DMODEL,
    ASSET2DUI,
}
