/*
 * Keeps the player's name, avatar and rank in PlayerPrefs and mirrors them on the menu. Start
 * opens the profile panel while the isSave flag is 0 and copies the levels value into rank. Once
 * isSave is 1, Update redraws the name, rank and avatar every frame. saveButton checks the typed
 * name and, on a first save, starts level 1 through LevelSelection, while changeAvatar cycles the
 * stored avatar between 1 and 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Userprofiler : MonoBehaviour
{
    public static Userprofiler instance;
    public GameObject  selector;
    public Text nameText;
    public Text messageText;
    public Text placeholder;
    string userName;
    public GameObject profile_panel;
    public GameObject[] avatars;
    public Sprite[] sprites;
    int nextAvatar;
    [Space(5f)]
    [Header("Menu's Profile objects")]
    public Text menu_name;
    public Button menu_avatar;
    public Text menu_rank;
    public GameObject menu_Rank_slider;
    bool isSave;
    void Start()
    {
      
        print("Avatar pref is:"+PlayerPrefs.GetInt("avatar"));
        instance=this;
        if (PlayerPrefs.GetInt("isSave")==0) {
            profile_panel.SetActive(true);
            PlayerPrefs.SetInt("rank",1);
        }
  
        // This runs on every start, whether or not a profile exists, so rank always ends up equal
        // to the stored levels value, and the slider shows the same number.
        PlayerPrefs.SetInt("rank",PlayerPrefs.GetInt("levels"));
         menu_Rank_slider.GetComponent<Slider>().value  = PlayerPrefs.GetInt("levels");
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("isSave")==1) {
            menu_rank.text= PlayerPrefs.GetInt("rank").ToString();
            menu_name.text = PlayerPrefs.GetString("username");
            // Avatar 1 maps to sprites[0] and avatar 2 to sprites[1]; any other stored value, such
            // as the default 0, leaves the menu sprite unchanged.
            if (PlayerPrefs.GetInt("avatar") == 1) {
                menu_avatar.GetComponent<Image>().sprite = sprites[0];
            }
            if (PlayerPrefs.GetInt("avatar") == 2) {
                menu_avatar.GetComponent<Image>().sprite = sprites[1];
            }
            if (PlayerPrefs.GetString("username") != null)
            {
                placeholder.text = PlayerPrefs.GetString("username");
            }
            // The preview objects are the other way round: avatar 1 shows avatars[1] and avatar 2
            // shows avatars[0].
            if (PlayerPrefs.GetInt("avatar")==1) {
                avatars[0].SetActive(false);
                avatars[1].SetActive(true);
            }
            else if(PlayerPrefs.GetInt("avatar")==2){
                avatars[0].SetActive(true);
                avatars[1].SetActive(false);
            }
        }
    }
    /// <summary>
    /// The branches are checked in order and the first match wins; every rejection writes a message
    /// and tints the object named InputField red. For example, with the stored name Sam in the
    /// placeholder, typing Al skips the second branch because the placeholder equals the stored
    /// name, and it lands in the Name is Too Short branch.
    /// </summary>
    public void saveButton(){
        userName = nameText.text;
        if (userName == string.Empty && placeholder.text=="Enter text...") {
            messageText.text = "Filed is Empty Enter your Name";
            GameObject.Find("InputField").gameObject.GetComponent<Image>().color = new Color(1f,0.4f,0.4f,1f);
        }
        else if(userName.Length<3 && placeholder.text != PlayerPrefs.GetString("username")) {
            messageText.text = "Name should between 3 to 7 words";
            GameObject.Find("InputField").gameObject.GetComponent<Image>().color = new Color(1f,0.4f,0.4f,1f);
        }
        else if(userName.Length>7){
            messageText.text = "Name should between 3 to 7 words";
            GameObject.Find("InputField").gameObject.GetComponent<Image>().color = new Color(1f,0.4f,0.4f,1f);
        }
        else if (placeholder.text != "Enter text..." && userName==string.Empty) {
            print("hereeee");
            profile_panel.SetActive(false);
            PlayerPrefs.SetInt("isSave", 1);
            PlayerPrefs.SetString("username", placeholder.text);
        }
        else if(userName.Length<3){
            messageText.text="Name is Too Short";
            GameObject.Find("InputField").gameObject.GetComponent<Image>().color = new Color(1f,0.4f,0.4f,1f);
        }
        else{
            GameObject.Find("InputField").gameObject.GetComponent<Image>().color = Color.white;
            PlayerPrefs.SetString("username",userName);
            print("Check 1:" + PlayerPrefs.GetInt("isSave"));
               // Only when no profile has been saved yet does a valid save also open the loading
               // screen and start level 1.
               if(PlayerPrefs.GetInt("isSave")==0){
                LevelSelection.instance.loading.SetActive(true);
                LevelSelection.instance.currentLevel = 1;
                LevelSelection.instance.play_Rewind();
                print("check 2: "+PlayerPrefs.GetInt("cash"));
              }
            profile_panel.SetActive(false);
        }
    }
    public void edit() {
        profile_panel.SetActive(true);
    }

   public void changeAvatar() {
        // A stored 2 is reset to 0 first, so the cycle runs 0 to 1, 1 to 2 and 2 to 1; a stored
        // value above 2 matches no case and changes nothing.
        if (PlayerPrefs.GetInt("avatar")==2) {
            PlayerPrefs.SetInt("avatar", 0);
            nextAvatar = PlayerPrefs.GetInt("avatar") + 1;
        }
        else {
            nextAvatar = PlayerPrefs.GetInt("avatar") + 1;
        }
        switch (nextAvatar)
        {
            case 1:
                avatars[0].SetActive(false);
                avatars[1].SetActive(true);
                PlayerPrefs.SetInt("avatar",1);
                break;
            case 2:
                print("heree");
                avatars[1].SetActive(false);
                PlayerPrefs.SetInt("avatar",2);
                avatars[0].SetActive(true);
                break;
           

            default:
                break;
        }
    }
}
