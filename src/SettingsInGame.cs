/*
 * Loads game settings from a JSON file, fills in defaults on first run, and applies them to
 * quality, MSAA, audio, resolution, frame rate, a camera filter and terrain. Awake reads the file
 * into sv before Start runs. Start then either applies the settings for play (In_Game) or, in the
 * menu, pushes them into sliders and labels and writes the file. Set_Setting_INT is the single
 * entry point for slider changes: NUM picks the setting, which is read, saved at once and applied.
 * The file is also written on pause and on quit.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// JsonUtility serializes this class as the file's content, so the field names are the JSON keys
/// and renaming a field drops its stored value on the next load.
/// </summary>
[System.Serializable]
public class Save3 
{
	public int FPS;
	public int Общее_качество;
	public int эффект_от_попадания; 
	public int Разрешение_отбрасываемых_теней_от_ботов; 
	public int MSAA; 
	public int Volume; 
	public int Режим_повышенной_четкости_изображения; 
	public int Яркость; 
	public int Контраст; 
	public int Resolution;  
	public int размытие;
	public int тряска_камеры;
	public int Дальность_прорисовки;
	public int  HUD;
	public int качество_карты;
	public int дальность_чёткой_текстуры;
	public int дальность_травы;
	/// <summary>
	/// wight and height hold the display's native size, recorded in the menu and used by ExitON.
	/// </summary>
	public int wight;
	public int height;

	/// <summary>
	/// Zero, as in a fresh Save3 or a file without this key, makes Start fill in defaults; Start
	/// then sets it to 1.
	/// </summary>
	public int Первый_Запуск;
}


public class SettingsInGame: MonoBehaviour {
	public string path;
	public bool In_Game;
	public bool KAMINO;
	/// <summary>
	/// Shared settings state: replaced by the loaded file in Awake, changed by Set_Setting_INT and
	/// serialized whole on every save.
	/// </summary>
	public Save3 sv = new Save3();
	public Text FPS_Text;
	public Text Общее_качество_Text;
	public Text эффект_от_попадания_Text;
	public Text Разрешение_отбрасываемых_теней_от_ботов_Text;
	public Text MSAA_Text;
	public Text Volume_Text;
	public Text Resolution_Text;
	public Text размытие_Text;
	public Text HUD_Text;
	public Text качество_карты_Text;
	public Text дальность_чёткой_текстуры_Text;
	public Text дальность_травы_Text;
	public AudioMixer audioMixer;
	// осноавные
	public Slider FPS_Count;
	public Slider QUALITY_Level;
	public Slider Hit_Effect;
	public Slider Resolution_Shadows;
	public Slider MSAA_SET;
	public Slider Volum;
	public Slider HeightResolution;
	public Slider Brightness;
	public Slider Contrast;
	public Slider ResolutionOfScreen;

	public Slider motion_Blur;
	public Slider shackeCam;
	public Slider SeeLenght;
	public Slider hud;
	public Slider PixelError;
	public Slider Grass;
	public Slider BaseMupDist;


	public CameraFilterPack_Color_BrightContrastSaturation brightnes;

public Terrain mup;
// Use this for initialization

void Awake()
{

	// Awake runs before Start, so Start sees the loaded values. Without a file, sv stays all zero
	// and Start treats it as a first run.
	path = Path.Combine(Application.persistentDataPath, "Save.json");

	if (File.Exists(path))

	{
		sv = JsonUtility.FromJson<Save3>(File.ReadAllText(path));

	}
}
	void Start () 
	{
		// Defaults apply only while the flag is 0; once a save has stored 1, they are no longer
		// reapplied.
		if(sv.Первый_Запуск==0)
		{
			sv.FPS =6;
			sv.Общее_качество =1;
			sv.эффект_от_попадания =1;
			sv.Разрешение_отбрасываемых_теней_от_ботов =0;
			sv.MSAA =0;
			sv.Volume =36;
			sv.Режим_повышенной_четкости_изображения =0;
			sv.Яркость =110;
			sv.Контраст =106;
			sv.Resolution =3;
			sv.размытие =0 ;  
			sv.тряска_камеры  =1;
			sv.Дальность_прорисовки = 228;
			sv.HUD = 1;


			sv.качество_карты = 100;
			sv.дальность_чёткой_текстуры = 50 ;
			sv.дальность_травы = 50;

			sv.Первый_Запуск = 1;
		}

		// Maps setting 0, 1 and 2 to quality levels 0, 2 and 5; any other value leaves the current
		// level.
		if(sv.Общее_качество==0)
		{
		QualitySettings.SetQualityLevel(0);
		}else if(sv.Общее_качество==1)
		{
		QualitySettings.SetQualityLevel(2);
		}else if(sv.Общее_качество==2)
		{
		QualitySettings.SetQualityLevel(5);
		}

		if(sv.MSAA==1)
		{
		Camera.main.allowMSAA = true;
		}else
		{
		Camera.main.allowMSAA = false;
		}
		// A stored Volume of 36 sends 3.6 to the mixer.
		audioMixer.SetFloat("volume", (sv.Volume/10f));
		// Applies the stored resolution index; outside play it also updates the resolution label
		// and slider.
		SetResolution ();
		// In play, StartPlay applies the frame rate, MSAA and brightness filter. KAMINO skips the
		// draw distance, and the terrain settings apply only when mup is assigned.
		if(In_Game)
		{
		StartPlay();
		if(!KAMINO)
		Camera.main.farClipPlane =sv.Дальность_прорисовки;

		if(mup)
		{
		// A higher качество_карты lowers the pixel error, so terrain is finer: the default 100
		// gives 100, and 150 gives 50.
		mup.heightmapPixelError =200 - sv.качество_карты;// 200-100
		// The defaults of 50 give a base map distance of 5000 and a grass distance of 50.
		mup.basemapDistance = sv.дальность_чёткой_текстуры * 100;
		mup.detailObjectDistance = sv.дальность_травы ;
		}
		}else{

    	// Records the native display size so ExitON can restore it later.
    	sv.wight= Display.main.systemWidth;
		sv.height= Display.main.systemHeight;


		FPS_Count.value=sv.FPS;
		QUALITY_Level.value=sv.Общее_качество;
		Hit_Effect.value=sv.эффект_от_попадания;
		Resolution_Shadows.value=sv.Разрешение_отбрасываемых_теней_от_ботов;


		дальность_травы_Text.text=""+sv.дальность_травы;
		Grass.value =sv.дальность_травы;
		качество_карты_Text.text= "" + sv.качество_карты;
		дальность_чёткой_текстуры_Text.text =""+ sv.дальность_чёткой_текстуры;
		PixelError.value =sv.качество_карты;
    	BaseMupDist.value = sv.дальность_чёткой_текстуры;




		if(sv.HUD==1)
		{	
		HUD_Text.text= "on";
		}else
		{	
		HUD_Text.text= "off";
		}
		BotsShadows ();
		// The slider holds tens of frames per second, so the default 6 shows 60; the menu itself
		// always runs at 60.
		FPS_Text.text= "" + sv.FPS*10;
		Application.targetFrameRate=60;



		if(sv.эффект_от_попадания ==1 )
		{
			эффект_от_попадания_Text.text = "on";
		}else
		{
			эффект_от_попадания_Text.text = "off";
		}

		

		if(sv.Общее_качество==0)
		{
  		Общее_качество_Text.text= "minimal";
		}else if(sv.Общее_качество==1)
		{
		Общее_качество_Text.text= "medium-high";
		}else if(sv.Общее_качество==1)
		{
		Общее_качество_Text.text= "highest";
		}

		if(sv.MSAA==1)
		{
			MSAA_Text.text = "on";
		}else
		{
			MSAA_Text.text = "off";
		}

		// Runs after the block above and sets the quality label that stays shown: minimum, medium
		// or maximum.
		if(sv.Общее_качество==0)
		{
  		Общее_качество_Text.text= "minimum";
		}else if(sv.Общее_качество==1)
		{
		Общее_качество_Text.text= "medium";
		}else if(sv.Общее_качество==2)
		{
		Общее_качество_Text.text= "maximum";
		}






		MSAA_SET.value=sv.MSAA;
		Volum.value=sv.Volume ;
		HeightResolution.value=sv.Режим_повышенной_четкости_изображения ;
		Brightness.value=sv.Яркость ;
		Contrast.value=sv.Контраст ;
		ResolutionOfScreen.value=sv.Resolution ;
		shackeCam.value=sv.тряска_камеры ;
		SeeLenght.value=sv.Дальность_прорисовки ;
		hud.value=sv.HUD;



		// Saves the file only in the menu, storing any defaults and the recorded display size; in
		// play nothing is written here.
		File.WriteAllText(path, JsonUtility.ToJson(sv));

		}

	}



	
/// <summary>
/// Resets rendering to wight x height. In play these come from the last saved file, because only
/// the menu branch records them.
/// </summary>
public void ExitON()
{
	Display.main.SetRenderingResolution(sv.wight,sv.height);
}


/// <summary>
/// Adds a fresh brightness-contrast filter to the main camera on every call. Stored values are
/// percentages, so Яркость 110 gives 1.1.
/// </summary>
public void StartPlay()
{
	
	Application.targetFrameRate=sv.FPS*10;

	if(sv.MSAA==1)
	{
	Camera.main.allowMSAA = true;
	}else
	{
	Camera.main.allowMSAA = false;
	}
	brightnes = Camera.main.gameObject.AddComponent<CameraFilterPack_Color_BrightContrastSaturation> ();	

	brightnes.Brightness = sv.Яркость/100f;
	brightnes.Contrast = sv.Контраст/100f;
	brightnes.Saturation = 0.9f;
}



	
	/// <summary>
	/// NUM picks one slider, 0 to 16; any other value does nothing. Each branch rounds its slider
	/// value up with CeilToInt, stores it in sv, writes the whole file at once and, for some
	/// settings, applies it immediately. For example, NUM 0 with the FPS slider at 4.2 stores 5 and
	/// sets a 50 fps target.
	/// </summary>
	public void Set_Setting_INT(int NUM)
{

if(NUM==0)
{
sv.FPS= Mathf.CeilToInt(FPS_Count.value);

File.WriteAllText(path, JsonUtility.ToJson(sv));
FPS_Text.text= "" + sv.FPS*10;


Application.targetFrameRate=sv.FPS*10;

}
else if(NUM==1)
{
sv.Общее_качество= Mathf.CeilToInt(QUALITY_Level.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));

if(sv.Общее_качество==0){
QualitySettings.SetQualityLevel(0);Общее_качество_Text.text= "minimum";
}else if(sv.Общее_качество==1)
{
QualitySettings.SetQualityLevel(2);Общее_качество_Text.text= "medium";
}else if(sv.Общее_качество==2)
{
QualitySettings.SetQualityLevel(5);Общее_качество_Text.text= "maximum";
}

}
else if(NUM==2)
{

sv.эффект_от_попадания= Mathf.CeilToInt(Hit_Effect.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));

if(sv.эффект_от_попадания==0)
{
эффект_от_попадания_Text.text= "off";	
}else
{
эффект_от_попадания_Text.text= "on";	
}}
else if(NUM==3)
{

// Also stored in PlayerPrefs under shadow_quality_setting, outside the JSON file.
PlayerPrefs.SetInt ("shadow_quality_setting", Mathf.CeilToInt(Resolution_Shadows.value));
sv.Разрешение_отбрасываемых_теней_от_ботов= Mathf.CeilToInt(Resolution_Shadows.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));

}
else if(NUM==4)
{
sv.MSAA= Mathf.CeilToInt(MSAA_SET.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
if(sv.MSAA==1)
{
Camera.main.allowMSAA = true;
MSAA_Text.text= "on";	
}else
{
Camera.main.allowMSAA = false;
MSAA_Text.text= "off";
}}
else if(NUM==5)
{
sv.Volume= Mathf.CeilToInt(Volum.value);

File.WriteAllText(path, JsonUtility.ToJson(sv));

// Same mapping as in Start: the stored integer divided by ten goes to the mixer's volume
// parameter.
audioMixer.SetFloat("volume", (sv.Volume/10f));
}
else if(NUM==6)
{
sv.Режим_повышенной_четкости_изображения= Mathf.CeilToInt(HeightResolution.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
 
}	
else if(NUM==7)
{
sv.Яркость= Mathf.CeilToInt(Brightness.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
	// Replaces the filter instead of editing it, and Destroy takes effect at the end of the frame.
	// Both stored values are reapplied, so contrast is kept.
	Destroy(brightnes);
    brightnes = Camera.main.gameObject.AddComponent<CameraFilterPack_Color_BrightContrastSaturation> ();	
	brightnes.Brightness = sv.Яркость/100f;
	brightnes.Contrast = sv.Контраст/100f;
	brightnes.Saturation = 0.9f;
}
else if(NUM==8)
{
sv.Контраст= Mathf.CeilToInt(Contrast.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
	Destroy(brightnes);
    brightnes = Camera.main.gameObject.AddComponent<CameraFilterPack_Color_BrightContrastSaturation> ();	
	brightnes.Brightness = sv.Яркость/100f;
	brightnes.Contrast = sv.Контраст/100f;
	brightnes.Saturation = 0.9f;
}
else if(NUM==9)
{
// Only stored: the new resolution takes effect the next time SetResolution runs, as it does in
// Start.
sv.Resolution= Mathf.CeilToInt(ResolutionOfScreen.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
}
else if(NUM==10)
{
sv.размытие= Mathf.CeilToInt(motion_Blur.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
if(sv.размытие==1)
{
размытие_Text.text= "on";	
}else
{
размытие_Text.text= "off";	
}}
else if(NUM==11)
{
sv.тряска_камеры= Mathf.CeilToInt(shackeCam.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
}
else if(NUM==12)
{
sv.Дальность_прорисовки= Mathf.CeilToInt(SeeLenght.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
 // Applies to the camera at once, regardless of KAMINO.
 Camera.main.farClipPlane = sv.Дальность_прорисовки;
}
else if(NUM==13)
{
sv.HUD= Mathf.CeilToInt(hud.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
if(sv.HUD==1)
{	
HUD_Text.text= "on";
}else
{	
HUD_Text.text= "off.";	
}


}
else if(NUM==14)
{
// The terrain values for NUM 14 to 16 are only stored here; they reach mup the next time Start
// runs in play.
sv.качество_карты = Mathf.CeilToInt(PixelError.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
качество_карты_Text.text=  "" + sv.качество_карты + " %";
}
else if(NUM==15)
{
sv.дальность_чёткой_текстуры = Mathf.CeilToInt(BaseMupDist.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
дальность_чёткой_текстуры_Text.text= "" + sv.дальность_чёткой_текстуры + " %";
}
else if(NUM==16)
{
sv.дальность_травы= Mathf.CeilToInt(Grass.value);
File.WriteAllText(path, JsonUtility.ToJson(sv));
дальность_травы_Text.text= "" + sv.дальность_травы;
}


}
	
/// <summary>
/// Shows the stored bot shadow setting as a size, from 0 for 16x16 doubling up to 5 for 512x512;
/// any other value leaves the text unchanged.
/// </summary>
public void BotsShadows()
{
if(sv.Разрешение_отбрасываемых_теней_от_ботов==0)
		{
		Разрешение_отбрасываемых_теней_от_ботов_Text.text="16x16";
		}else if(sv.Разрешение_отбрасываемых_теней_от_ботов==1)
		{
		Разрешение_отбрасываемых_теней_от_ботов_Text.text="32x32";
		}else if(sv.Разрешение_отбрасываемых_теней_от_ботов==2)
		{Разрешение_отбрасываемых_теней_от_ботов_Text.text="64x64";}else
		if(sv.Разрешение_отбрасываемых_теней_от_ботов==3)
		{Разрешение_отбрасываемых_теней_от_ботов_Text.text="128x128";}else
		if(sv.Разрешение_отбрасываемых_теней_от_ботов==4)
		{Разрешение_отбрасываемых_теней_от_ботов_Text.text="256x256";}else
		if(sv.Разрешение_отбрасываемых_теней_от_ботов==5)
		{Разрешение_отбрасываемых_теней_от_ботов_Text.text="512x512";
		}
}
	
/// <summary>
/// For indices 0 to 6, both branches set the same rendering size; outside play the label and slider
/// are updated too. Any other index changes nothing.
/// </summary>
public void SetResolution()
	{
	
	if(sv.Resolution==0)
	{

		if(In_Game)
		{
   		Display.main.SetRenderingResolution(480, 320);
		}else
		{
   		Display.main.SetRenderingResolution(480, 320);
		    Resolution_Text.text= "480x320";
			ResolutionOfScreen.value= sv.Resolution ;	
		}
	}// 480x320

	
	
	if(sv.Resolution==1)
	{


		if(In_Game)
		{
   		Display.main.SetRenderingResolution(800, 480);
	
		}else
		{
   		Display.main.SetRenderingResolution(800, 480);
		    Resolution_Text.text= "800x480";
			ResolutionOfScreen.value= sv.Resolution ;	
		}
	
	}// 800x480

	if(sv.Resolution==2)
	{

		if(In_Game)
		{
   		Display.main.SetRenderingResolution(1024, 600);
		}else
		{
   		Display.main.SetRenderingResolution(1024, 600);
		    Resolution_Text.text= "1024x600";
			ResolutionOfScreen.value= sv.Resolution ;	
		}


	}// 1024x600

	if(sv.Resolution==3)
	{


		if(In_Game)
		{
   		Display.main.SetRenderingResolution(1280, 800);
		}else
		{
   		Display.main.SetRenderingResolution(1280, 800);
		    Resolution_Text.text= "1280x800";
			ResolutionOfScreen.value= sv.Resolution ;	
		}
	
	}// 1280x800

	if(sv.Resolution==4)
	{

		
		if(In_Game)
		{
   		Display.main.SetRenderingResolution(1920, 1080);
		}else
		{
   		Display.main.SetRenderingResolution(1920, 1080);
		    Resolution_Text.text= "1920x1080";
			ResolutionOfScreen.value= sv.Resolution ;	
		}


		
	}// 1920x1080


	if(sv.Resolution==5)
	{
	
		if(In_Game)
		{
   		Display.main.SetRenderingResolution(2160, 1080);
		}else
		{
   		Display.main.SetRenderingResolution(2160, 1080);
		    Resolution_Text.text= "2160x1080";
			ResolutionOfScreen.value= sv.Resolution ;	
		}

		
	}// 2160x1080


	if(sv.Resolution==6)
	{
	
		if(In_Game)
		{
   		Display.main.SetRenderingResolution(3840, 2160);
		}else
		{
   		Display.main.SetRenderingResolution(3840, 2160);
		    Resolution_Text.text= "3840x2160";
			ResolutionOfScreen.value= sv.Resolution ;	
		}

		
	}// 3840x2160

	}


	/// <summary>
	/// Saves only when pausing, not when resuming.
	/// </summary>
	void OnApplicationPause(bool pause)
	{

        if (pause)
        {

			File.WriteAllText(path, JsonUtility.ToJson(sv));
        }
    }
    /// <summary>
    /// Final save of the current settings on quit.
    /// </summary>
    void OnApplicationQuit()
	{
			File.WriteAllText(path, JsonUtility.ToJson(sv));
	}
}
