/*
 * While a level is loading, draws a full-screen colour fill with a centred background image on
 * top, and the object survives scene changes so it can do this. The fill is a white texture made
 * once and tinted through GUI.color. The image scales so that desiredScreenHeight matches the real
 * screen height.
 */
using UnityEngine;

[AddComponentMenu("EvriraGames/Loading Screen")]
public class fgLoadingScreen : MonoBehaviour {

    public Texture2D bgTexture;
    public Color bgColor = Color.black;
    public int desiredScreenHeight; //screen height
	
	Texture2D _emptyTexture;
	
	void Awake() {		
		DontDestroyOnLoad(gameObject);
	}
	
	void OnGUI() {		
		if (!Application.isLoadingLevel) return;
		int prevDepth = GUI.depth;
		// GUI draws lower depths on top, so -100 puts this above GUI with higher depths.
		GUI.depth = -100;		
		Color prevColor = GUI.color;
		GUI.color = bgColor;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), GetEmptyTexture());
		GUI.color = prevColor;
		if(bgTexture)
		{
            // At scale 1 the image maps pixel to pixel, so point filtering keeps it sharp.
            if (GetScale() == 1)
                bgTexture.filterMode = FilterMode.Point;
            else
                bgTexture.filterMode = FilterMode.Trilinear;
            
            // Example: a 1200 px screen with desiredScreenHeight 600 gives scale 2, so a 256x128
            // image is drawn 512x256, centred.
            GUI.DrawTexture(new Rect(Screen.width / 2 - bgTexture.width * GetScale() / 2, Screen.height / 2 - bgTexture.height * GetScale() / 2, bgTexture.width * GetScale(), bgTexture.height * GetScale()), bgTexture);
			
		}
		GUI.depth = prevDepth;
	}
	
	float GetScale () {
        return (float)Screen.height / desiredScreenHeight;
		
	}
	
	Texture2D GetEmptyTexture()
	{
		if(!_emptyTexture)
		{
			//Create a white texture and then apply color in OnGUI.
			_emptyTexture = new Texture2D(32,32,TextureFormat.ARGB32,false);

			for(int x = 0; x<32; x++) {
				for(int y = 0; y<32; y++) {
					_emptyTexture.SetPixel(x,y,Color.white);
				}
			}		
			
			_emptyTexture.Apply();
		}
		
		return _emptyTexture;
	}
		
}
