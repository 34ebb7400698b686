/*
 * Shows floating text for a short time. A message is accepted once, shown 0.1 s later by scaling
 * the container up from zero, drifted 1 unit forward over 2 s, faded from 1 to 0 during its second
 * second, and destroyed at 2.1 s.
 */
using UnityEngine;

public class GameMessage : MonoBehaviour
{
	fgSpriteTextMesh _textMesh;
	string _msg = string.Empty;
	float _size;
	
	public Transform container;

	void Awake()
	{
		container.localScale = Vector3.zero;
		_textMesh = container.gameObject.GetComponent<fgSpriteTextMesh>();
	}

	public void ShowMessage(string pMsg, float pSize)
	{
		// Later calls on the same instance are ignored once text is set.
		if (_msg != string.Empty) return;
		_msg = pMsg;
		_size = pSize;
		Invoke("Show", 0.1f);
	}
	
	void Show()
	{
		_textMesh.Text = this._msg;
		iTween.ScaleTo(container.gameObject, iTween.Hash("scale", Vector3.one * this._size, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(container.gameObject, iTween.Hash("position", transform.position + Vector3.forward * 1f, "time", 2f, "easetype", iTween.EaseType.easeInSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "delay", 1f, "time", 1f, "onupdate", "SetAlpha"));
		Invoke("Kill", 2.1f);
	}
	
	public void SetAlpha(float pAlpha)
	{
		// Each colour keeps its own RGB and takes the alpha.
		Color pColor = _textMesh.Colors[0];
		pColor = new Color(pColor.r, pColor.g, pColor.b, pAlpha);
		_textMesh.Colors[0] = pColor;
		pColor = _textMesh.Colors[1];
		_textMesh.Colors[1] = new Color(pColor.r, pColor.g, pColor.b, pAlpha);
	}
	
	void Kill()
	{
		Destroy(this.gameObject);
	}
}
