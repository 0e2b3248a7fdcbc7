/*
 * Scrolls the main texture by the object's horizontal movement, turned into texture units through
 * spriteWidth / textureSize and scaled by m. Auto mode also moves the offset by autoSpeed and
 * shifts lastX.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {

	public float m = 0.9f;
	
	public bool auto;
	public float autoSpeed = -0.003f;
	
	float xDiff;
	float lastX;

	float offset;
	
	protected float textureSize = 256;
	protected float spriteWidth = 12;
	
	void Start () {
		textureSize = renderer.material.mainTexture.width;
		Sprite sprite = GetComponent<Sprite>();
		if (sprite != null) {
			spriteWidth = sprite.width;
		}
		lastX = transform.position.x;
	}
	
	
	void LateUpdate () {
		// For example, a move of 1 unit with width 12 and texture 256 gives 0.047.
		xDiff = (transform.position.x - lastX) * spriteWidth / textureSize;
		if (Mathf.Abs(xDiff) > 0) {
			offset += xDiff * m;
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, -0.001f));
			lastX = transform.position.x;
		}
		
		if (auto) {
			offset += autoSpeed * Time.deltaTime;
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, -0.001f));
			lastX += autoSpeed * Time.deltaTime;
		}
	}
}
