/*
 * Enables one shader keyword, picked by index 3 from an array paired index by index with texture
 * names, on this renderer's own material at start.
 */
using UnityEngine;

public class TestShader : MonoBehaviour {

	void Start () {
		string[] textureNames = { "_MetallicGlossMap", "_BumpMap", "_ParallaxMap", "_OcclusionMap", "_DetailMask", "_DetailAlbedoMap", "_DetailNormalMap" };
		string[] keywordNames = { "_METALLICGLOSSMAP", "_NORMALMAP", "_PARALLAXMAP", "", "_DETAIL_MULX2", "_DETAIL_MULX2", "_DETAIL_MULX2" };

		Material mat = this.transform.GetComponent<Renderer> ().material;
		mat.EnableKeyword (keywordNames [3]);
	}


	void Update () {
		
	}
}
