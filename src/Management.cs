/*
 * Sets up a gameplay scene from choices the main menu saved in PlayerPrefs. Awake turns traffic
 * objects on or off, shows one set of four environment objects and sets the light colour, skybox
 * and weather particles. Awake runs before Start, so this setup is done before the AdMob banner
 * named "Native2" is removed. Horn and pause are public for UI buttons; pause shows a Unity Ads ad
 * if one is ready, otherwise a Heyzap interstitial.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using admob;

// This script  can be modified as per user needs


public class Management : MonoBehaviour
{
	
	// Level Changes 
	public GameObject[] bamboo;
	public GameObject[] Forest;
	public GameObject[] Desert;
	public GameObject[] Snow;
	public GameObject DirectionLight;
	public Material SkyBox1;
	public Material Skybox2;
	public GameObject SnowParticle;
	public GameObject RainParticle;
	
	// Traffic
	public GameObject Traffic1;
	public GameObject Traffic2;
	public GameObject Traffic3;
	
	public AudioSource horn;
	
	public void Horn()
	{
	horn.Play();	
	}
	// Interstitial
	
	public void pause()
	{
		// Heyzap is tried only when no Unity ad is ready, and if neither is available nothing is
		// shown.
		if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
		else if (HZInterstitialAd.IsAvailable()) 
		{
			HZInterstitialAd.fetch();
			HZInterstitialAd.show();
		}
	}
	/// <summary>
	/// GetInt returns 0 for an unset key, so a first run uses TrafficSide 0, EnvNumb 0 and ModeNumb
	/// 0. Values outside the handled ones leave those objects as placed in the scene.
	/// </summary>
	void Awake()
	{
		// For One Way and Two Way Roads
		if (PlayerPrefs.GetInt("TrafficSide") == 0)
		{
			Traffic1.SetActive (true);
			Traffic2.SetActive (false);
			Traffic3.SetActive (false);
		}
		
		else if (PlayerPrefs.GetInt("TrafficSide") == 1)
		{
			// TrafficSide 1 switches the second and third traffic objects on together.
			Traffic1.SetActive (false);
			Traffic2.SetActive (true);
			Traffic3.SetActive (true);
		}
		
		// Testing Purpose
		print ("Player   " + PlayerPrefs.GetInt("CarIndex"));
		print ("EnvNumb   " + PlayerPrefs.GetInt("EnvNumb"));
		print ("ModeNumb   " + PlayerPrefs.GetInt("ModeNumb"));
		
		if (PlayerPrefs.GetInt("EnvNumb") == 0)
		{
			
			// Each environment array needs at least four entries, because index 3 is always
			// reached; entries past index 3 keep their scene state.
			for(int i =0;i<4;i++)
			{
			bamboo [i].SetActive (true);
			Forest [i].SetActive (false);
			Desert [i].SetActive (false);
			Snow [i].SetActive (false);
			}
		}
		
		else if (PlayerPrefs.GetInt("EnvNumb") == 1)
		{
			for(int i =0;i<4;i++)
			{
				bamboo [i].SetActive (false);
				Forest [i].SetActive (true);
				Desert [i].SetActive (false);
				Snow [i].SetActive (false);
			}	
		}
		
		else if (PlayerPrefs.GetInt("EnvNumb") == 2)
		{
			for(int i =0;i<4;i++)
			{
				bamboo [i].SetActive (false);
				Forest [i].SetActive (false);
				Desert [i].SetActive (true);
				Snow [i].SetActive (false);
			}
		}
		
		else if (PlayerPrefs.GetInt("EnvNumb") == 3)
		{
			for(int i =0;i<4;i++)
			{
				bamboo [i].SetActive (false);
				Forest [i].SetActive (false);
				Desert [i].SetActive (false);
				Snow [i].SetActive (true);
			}
		}
		
		//co-ordinating lights and skybox with the selected mode
		
		if (PlayerPrefs.GetInt("ModeNumb") == 0)
		{
			// Modes 0, 2 and 3 use the same mid-grey (0.5, 0.5, 0.5) for the light and tint
			// SkyBox1 with it; modes 2 and 3 also switch on one particle object each.
			Color sunColor = new Color (0.5f, 0.5f, 0.5f);
			DirectionLight.GetComponent<Light> ().color = sunColor;
			SkyBox1.color = sunColor;
			RenderSettings.skybox = SkyBox1;
		}
		
		else if (PlayerPrefs.GetInt("ModeNumb") == 1)
		{
			// Mode 1 sets the light to black and uses Skybox2 without changing its colour.
			Color sunColor = new Color (0f, 0f, 0f);
			DirectionLight.GetComponent<Light> ().color = sunColor;
			RenderSettings.skybox = Skybox2;
		}
		
		else if (PlayerPrefs.GetInt("ModeNumb") == 2)
		{
			SnowParticle.SetActive (true);
			Color sunColor = new Color (0.5f, 0.5f, 0.5f);
			DirectionLight.GetComponent<Light> ().color = sunColor;
			SkyBox1.color = sunColor;
			RenderSettings.skybox = SkyBox1;
		}
		
		else if (PlayerPrefs.GetInt("ModeNumb") == 3)
		{
			RainParticle.SetActive (true);
			Color sunColor = new Color (0.5f, 0.5f, 0.5f);
			DirectionLight.GetComponent<Light> ().color = sunColor;
			SkyBox1.color = sunColor;
			RenderSettings.skybox = SkyBox1;
		}
		
		
		
	}
	
	// Use this for initialization
	void Start ()
	{
        	admob.Admob.Instance().removeNativeBanner("Native2");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
