/*
 * Scrolls the main texture sideways, adding scrollSpeed/10 to its offset each second.
 */
using UnityEngine;

public class TextureScrollScript : MonoBehaviour {

	public float scrollSpeed = 0.5f;
	public float offset;

	void  Update (){
		offset = offset + Time.deltaTime * scrollSpeed/10f;
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}
}
