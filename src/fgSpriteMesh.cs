using UnityEngine;

/// <summary>
/// A sprite that shows one frame (Sprite) of its sheet, tinted by SpriteColor. Its named frame
/// sequences are set in the scene; SpriteAnimation plays them.
/// </summary>
public class fgSpriteMesh : MonoBehaviour
{
	[System.Serializable]
	public class Sequence
	{
		public string name;
		public int[] frames;
		public float framesPerSecond = 10;
	}
	
	public int Sprite;
	public Color SpriteColor = Color.white;
	public Sequence[] sequences = new Sequence[0];
	public fgSpriteAnimation SpriteAnimation;
	
	void Awake()
	{
		SpriteAnimation = new fgSpriteAnimation(this);
	}
	
	void Update()
	{
		SpriteAnimation.Advance(Time.deltaTime);
	}
}

public class fgSpriteAnimation
{
	fgSpriteMesh _mesh;
	fgSpriteMesh.Sequence _sequence;
	float _time;
	
	public string CurrentAnimationID;
	
	public fgSpriteAnimation(fgSpriteMesh pMesh)
	{
		_mesh = pMesh;
	}
	
	public void Play(string pName)
	{
		CurrentAnimationID = pName;
		_sequence = null;
		foreach (fgSpriteMesh.Sequence pSequence in _mesh.sequences)
		{
			if (pSequence.name == pName)
				_sequence = pSequence;
		}
		_time = 0;
		Advance(0);
	}
	
	/// <summary>
	/// The frame shown stays.
	/// </summary>
	public void Stop()
	{
		CurrentAnimationID = null;
		_sequence = null;
	}
	
	public void Advance(float pDelta)
	{
		if (_sequence == null) return;
		_time += pDelta;
		_mesh.Sprite = _sequence.frames[(int)(_time * _sequence.framesPerSecond) % _sequence.frames.Length];
	}
}
