/*
 * On enable, applies this background's ambient light and exponential-squared fog colour and
 * density to the global RenderSettings, and passes its terrain type to FxManager when an instance
 * exists.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {
    public Color AmbientLight = Color.white;
    public Color FogColor = Color.white;
    public TerrainType Terrain;
    public float FogDencity;
    private void OnEnable() {
        RenderSettings.ambientLight = AmbientLight;
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogDensity = FogDencity;
        if (FxManager.Instance != null) {
            FxManager.Instance.SetTerrainType(Terrain);
        }
    }
}
