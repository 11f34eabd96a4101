/*
 * Runs the main menu: shows and hides panels, shows the coin count, and saves player choices to
 * PlayerPrefs. These choices are traffic side, car, scene, environment, mode and sound, and the
 * gameplay scene reads them. Start restores the saved traffic sprite and sound state and creates
 * missing coin and volume keys. Update refreshes the coin label every frame. Other code reaches
 * the component through the lazily cached Instance property.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.Advertisements;
using admob;

// This script can be modified per user needs

public class MenuHandlerMainMenu : MonoBehaviour {
	
		private static MenuHandlerMainMenu _Instance;

		public static MenuHandlerMainMenu Instance
		{
			get
			{
				// The first access searches the scene and caches what it finds. If no instance
				// exists it returns null and searches again on the next access.
				if(_Instance == null)
				{
					_Instance = FindObjectOfType<MenuHandlerMainMenu>();
				}
		return _Instance;
		}
	}
	
	
	public Text coinsLabel;
	
	public GameObject backgroundMenu;
	public GameObject entranceMenu;
	public GameObject optionsMenu;
	public GameObject graphicsMenu;
	public GameObject gameTypeMenu;
	public GameObject selectVehicleMenu;
	public GameObject showroom;
	public GameObject parkingStagesMenu;
	public GameObject getCoinsMenu; // including credits menu
	public GameObject loadingMenu;
	
	public bool optionsMenuOn;
	public bool graphicsMenuOn;
	public bool showroomMenuOn;
	
	public bool soundsOn;
	public Image soundSprite;
	public Sprite soundsONSprite;
	public Sprite soundsOFFSprite;
	
	public AudioSource musicSource;
	
	// Traffic
	public Sprite Oneway;
	public Sprite twoway;
	public Image Traf;
	
	
	public void Traffic()
	{
	// Flips TrafficSide between 0 and 1 and swaps the button sprite; any stored value other than 0
	// is treated like 1 and becomes 0.
	if (PlayerPrefs.GetInt("TrafficSide") == 0)
	{
		PlayerPrefs.SetInt("TrafficSide",1);
		Traf.sprite = twoway;
	}
	else
	{
		PlayerPrefs.SetInt("TrafficSide",0);
		Traf.sprite = Oneway;
	}		
	}
	void Start () 
	{

		// An unset key reads as 0, so the one-way sprite is the default.
		if (PlayerPrefs.GetInt("TrafficSide") == 0)
		Traf.sprite = Oneway;
	else
		{
		Traf.sprite = twoway;
		}
		
		// The time scale is set back to 1 each time the menu loads, so a value set before loading
		// does not carry over.
		Time.timeScale = 1.0f;
		Application.targetFrameRate = 50;
		//primary game data
		if (!PlayerPrefs.HasKey("PlayerCoins"))
		{PlayerPrefs.SetInt("PlayerCoins", 0);}
		
		//first, create a sounds key on player's config file that stores the default sound setting, ON.
		if (!PlayerPrefs.HasKey("PlayerVolume"))
		{PlayerPrefs.SetInt("PlayerVolume", 1); soundsOn = true;}
		
		//then, retrieve data and adapt sound settings.
		else if (PlayerPrefs.GetInt("PlayerVolume") == 0)
		{
			// On a first run the key is created as 1 and soundsOn is set, but the listener volume
			// and sprite stay as set in the scene; only later runs apply the saved value here.
			AudioListener.volume = 0;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}
		else
		{
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
	}
					

	void Update () 
	{
		DisplayingGUI();
	}

	public void EnableMenu(GameObject activeMenu) //and disables all others
	{
		// Hides all eight listed panels, then shows activeMenu, so passing one of them leaves only
		// that panel visible. backgroundMenu and showroom are left alone.
		entranceMenu.SetActive(false);
		optionsMenu.SetActive(false);
		graphicsMenu.SetActive(false);
		gameTypeMenu.SetActive(false);
		selectVehicleMenu.SetActive(false);
		parkingStagesMenu.SetActive(false);
		getCoinsMenu.SetActive(false);
		loadingMenu.SetActive(false);
		
		activeMenu.SetActive(true);
	}

	public void OptionsMenu()
	{
		// The options and graphics panels exclude each other. Opening one closes the other, and
		// pressing the same button again only closes it.
		if(optionsMenuOn == false)
		{
			optionsMenu.SetActive(true);
			optionsMenuOn = true;
			graphicsMenu.SetActive(false);
			graphicsMenuOn = false;
		}
		else
		{
			optionsMenu.SetActive(false);
			optionsMenuOn = false;
		}
	}

	public void GraphicsMenu() //and disables option windows
	{
		if(graphicsMenuOn == false)
		{
		graphicsMenu.SetActive(true);
		graphicsMenuOn = true;
		optionsMenu.SetActive(false);
		optionsMenuOn = false;
		}
		else
		{
			graphicsMenu.SetActive(false);
			graphicsMenuOn = false;
		}
	}
		
	public void EnableSound()
	{
		// A stored 0 becomes 1 and any other value becomes 0, with the listener volume, sprite and
		// soundsOn kept in step.
		if (PlayerPrefs.GetInt("PlayerVolume") == 0)
		{
			PlayerPrefs.SetInt("PlayerVolume", 1);
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
		else
		{
			PlayerPrefs.SetInt("PlayerVolume", 0);
			AudioListener.volume = 0;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}
	}
					
		
	public void EnableBackground()
	{
		backgroundMenu.SetActive(true);
	}

	public void DisableBackground()
	{
		backgroundMenu.SetActive(false);
	}

	public void ShowroomMenu()
	{
		if(showroomMenuOn == false)
		{
		showroom.SetActive(true);
		showroomMenuOn = true;
		// A car is spawned through the Showroom singleton every time the showroom opens.
		Showroom.Instance.SpawnCar();
		}
		else
		{
			showroom.SetActive(false);
			showroomMenuOn = false;	
		}
	}

	public void SelectCar(int carIndex)
	{
		PlayerPrefs.SetInt("CarIndex", carIndex);
	}

	public void SelectScene(string sceneName)
	{
		PlayerPrefs.SetString("SceneIndex", sceneName);
	}

	public void StartScene()
	{
		// Loads the name last saved by SelectScene, so SelectScene must be called first.
		Application.LoadLevel(PlayerPrefs.GetString("SceneIndex"));
	}
			

	public int playerCoins
	{
		get{return PlayerPrefs.GetInt("PlayerCoins");}
	}
	
	
	public void DisplayingGUI()
	{
		// Because this runs every frame, coin changes written to PlayerPrefs, such as by
		// EarnVirtualItem, show on the next frame.
		if(coinsLabel.text != playerCoins.ToString())
		{coinsLabel.text = playerCoins.ToString();}
	}
	


	public void LowGraphics()
	{
		// Indexes the project's quality level list, so levels 0, 3 and 5 must exist there.
		QualitySettings.SetQualityLevel(0);
	}

	public void MedGraphics()
	{
		QualitySettings.SetQualityLevel(3);
	}

	public void HighGraphics()
	{
		QualitySettings.SetQualityLevel(5);
	}

	public void EarnVirtualItem(bool successful)
	{
		if(successful)
		{
			// A successful ad adds 1500 coins; for example, 200 coins becomes 1700.
			PlayerPrefs.SetInt("PlayerCoins", playerCoins + 1500);
		}
		else
		{
			//do nothing, advertisement wasn't successful
		}			
	}
	
	public void Exit()
	{
		Application.Quit();
	}
	
	
	// Environment
	public void Environment (int Env)
	{
		// Management.Awake reads this value in the gameplay scene and handles only 0 to 3, as it
		// also does for ModeNumb.
		PlayerPrefs.SetInt("EnvNumb",Env);
	}
	
	public void Mode(int mode)
	{
		PlayerPrefs.SetInt("ModeNumb", mode);
	}
}
