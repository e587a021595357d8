using UnityEngine;

namespace ValraZo
{
	/// <summary>
	/// Scrolls the main texture along one axis over time.
	/// </summary>
	public class OffsetScroller : MonoBehaviour 
	{
		//	_savedOffset of texture so we can reset it when the object is disabled
		Vector2 _savedOffset;
		Renderer _renderer;
		
		public float scrollSpeed;
		
		public enum Axis {X, Y};
		public Axis moveAxis;

		Vector2 _offset;

		void Awake()
		{
			_renderer = GetComponent<Renderer>();
		}

		/// <summary>
		/// sharedMaterial is the material every renderer using it shares, so they all scroll
		/// together.
		/// </summary>
		void Start () 
		{
			//	Pass current _offset to a saved variable
			_savedOffset = _renderer.sharedMaterial.GetTextureOffset("_MainTex");
		}
		
		/// <summary>
		/// Time.time * scrollSpeed wraps into [0,1). For example, speed 0.25 at 6 s gives 0.5.
		/// </summary>
		void Update ()
		{
			//	Running float between 0 and 1 based on scrollSpeed
			float offset = Mathf.Repeat(Time.time * scrollSpeed, 1f);

			//	Check which movement axis is selected and assign Vector2 offset
			switch (moveAxis)
			{
			//	If moveAxis is x we change x axis of _offset
			case Axis.X:
				// The scrolled axis starts from 0, not from the saved offset. The other axis keeps
				// its saved value.
				_offset = new Vector2(offset, _savedOffset.y);
				break;
				//  If moveAxis is y we change y axis of _offset
			case Axis.Y:
				_offset = new Vector2(_savedOffset.x, offset);
				break;
			}
			
			//  Set texture _offset for scrolling
			_renderer.sharedMaterial.SetTextureOffset("_MainTex", _offset);
		}
		
		/// <summary>
		/// Restores the saved offset on the shared material for every renderer using it.
		/// </summary>
		void OnDisable()
		{
			//  This makes texture pop back to _savedOffset when disabled or game ends
			_renderer.sharedMaterial.SetTextureOffset("_MainTex", _savedOffset);
		}
	}
}
