/*
 * Runs the main menu. At start it restores the saved music, sound and language choices, and its
 * buttons toggle music and effects mute and save them through PlayerPrefs. It also opens and
 * closes the options panel and plays click sounds when menu moves end. Mute states are stored as 2
 * for on and 1 for off, and a separate SoundSwith flag, kept through PlayerPrefs2, marks that
 * settings exist.
 */
using UnityEngine;


public class MainUIController : MonoBehaviour 
{
	
	public dfPanel OptionsWindow;

	public dfLanguageManager LangManager;
	public dfDropdown LangDrop;
	public dfLanguageCode[] Codes;
	
	 AudioSource MenuMusic; 
	 AudioSource GameMusic; 
	 AudioSource sfx; 
	
	public bool musBool;
	public bool sfxBool;
	
	public dfButton MusicButton;
	public dfButton SfxButton;
	
	public dfButton DebugButton;

	void Start () 
	{
		
		DebugButton.IsVisible = Debug.isDebugBuild;
		DebugButton.IsEnabled = Debug.isDebugBuild;
		
		
        sfx = GameObject.Find("GUISource").GetComponent<AudioSource>();
        MenuMusic = GameObject.Find("MenuMusicSource").GetComponent<AudioSource>();
        GameMusic = GameObject.Find("GameMusicSource").GetComponent<AudioSource>();

        // With the flag set, a stored value other than 1 or 2 leaves that mute state and its
        // button text as the scene had them.
        if (PlayerPrefs2.GetBool("SoundSwith"))
        {
            if (PlayerPrefs.GetInt("musicBool") == 2)
            {
                MenuMusic.audio.mute = false;
                musBool = true;
                MusicButton.Text = "Music On";
            }
            else if (PlayerPrefs.GetInt("musicBool") == 1)
            {
                MenuMusic.audio.mute = true;
                musBool = false; 
                MusicButton.Text = "Music Off";   
            }

            if (PlayerPrefs.GetInt("SfxBool") == 2)
            {
                sfxBool = true;
                sfx.audio.mute = false;
                SfxButton.Text = "Sounds On";
            }
            else if (PlayerPrefs.GetInt("SfxBool") == 1)
            {
                sfxBool = false;
                sfx.audio.mute = true;
                SfxButton.Text = "Sounds Off";
            }
        }
        else
        {
            // On first launch the missing flag reads as 0, so both channels start unmuted and the
            // defaults are written.
            MenuMusic.audio.mute = false;
            musBool = true;
            MusicButton.Text = "Music On";
            sfxBool = true;
            sfx.audio.mute = false;
            SfxButton.Text = "Sounds On";
            PlayerPrefs2.SetBool("SoundSwith", true);
            PlayerPrefs.SetInt("musicBool", 2);
            PlayerPrefs.SetInt("SfxBool", 2);
            
        }
		
		
		
		// The options panel starts hidden. With no saved index GetInt returns 0, so the language
		// load needs at least one entry in Codes.
		OptionsPanelOn(false);
		GetLanguageIndex();

    }
	
	
		void Awake()
		{
		}
		
		  public void MusicSwither()
        {
            // Flips the music mute and saves 2 or 1, then sets the flag so the next Start restores
            // the choice.
            if (!musBool)
            {
                musBool = true;
                MenuMusic.audio.mute = false;
                PlayerPrefs.SetInt("musicBool", 2);
                MusicButton.Text = "Music On";
            }

            else if (musBool)
            {
                musBool = false;
                MenuMusic.audio.mute = true;
                PlayerPrefs.SetInt("musicBool", 1);
                MusicButton.Text = "Music Off";




            }

            PlayerPrefs2.SetBool("SoundSwith", true);

        }

        public void SfxSwither()
        {
            // Works like MusicSwither, but for the effects source, saved under SfxBool.
            if (!sfxBool)
            {
                sfxBool = true;
                sfx.audio.mute = false;
                SfxButton.Text = "Sounds On";
                PlayerPrefs.SetInt("SfxBool", 2);
            }


            else if (sfxBool)
            {
                sfxBool = false;
                sfx.audio.mute = true;
                SfxButton.Text = "Sounds Off";
                PlayerPrefs.SetInt("SfxBool", 1);
            }

        }
        //Меняем состояние меню настроек (вкл/откл)
		
		
		private void OptionsPanelOn(bool on)
		{
			OptionsWindow.IsEnabled = on;
			OptionsWindow.IsVisible = on;
		}
		
		public void OnOptions() //кнопка раскрытия меню
        {
            OptionsPanelOn(true);
        }
 
        public void OffOptions() //кнопка закрытия меню
        {
            OptionsPanelOn(false);
        }


        public void ChangeLanguage()
        {
            // The dropdown index selects the language code, so Codes must line up with the
            // dropdown items. The index is then saved, and every GUI control is refreshed to show
            // the new text.
            LangManager.LoadLanguage(Codes[LangDrop.SelectedIndex]);

            Debug.Log(LangManager.CurrentLanguage);

            SaveLanguagePreset();
            dfGUIManager.RefreshAll();

        }



        void SaveLanguagePreset()
        {
            PlayerPrefs.SetInt("LanguageIndex", LangDrop.SelectedIndex);
        }

        void GetLanguageIndex()
        {
            LangManager.LoadLanguage(Codes[(PlayerPrefs.GetInt("LanguageIndex"))]);
            // Sets the dropdown to match the language that was just loaded.
            LangDrop.SelectedIndex = PlayerPrefs.GetInt("LanguageIndex");

        }	
		
			void Update () 
		{
		}
		
		 public void EndMoveButtomMenu1()
		 {GUISoundManager.Instance.PlayDoClick("change_part01");}
	
		 public void EndMoveButtomMenu2()
		 {GUISoundManager.Instance.PlayDoClick("change_part02");}
	
		 public void EndMoveButtomMenu3()
		 {GUISoundManager.Instance.PlayDoClick("change_part03");}
	
	
	public class PlayerPrefs2
    {
        public static void SetBool(string key, bool state) //создает ключ брулевых переменных
        {
            // True is stored as 1 and false as 0.
            PlayerPrefs.SetInt(key, state ? 1 : 0);


        }

        public static bool GetBool(string key) //получает значения продиана
        {

            int mem = PlayerPrefs.GetInt(key);

            // Any value but 1 reads as false, including the 0 returned for a missing key.
            if (mem == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

    }
	
	
}
