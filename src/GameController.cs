using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using System.Linq;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Only the first instance registers itself. A destroyed instance compares equal to null in
    /// Unity, so a reloaded scene registers its new controller.
    /// </summary>
    public static GameController instance;

    private float tmpLifeFill;
    private List<int> tmpScore = new List<int>();

    public Animator toastMsgPanelAnim;
    public Animator totalCoinsImgAnim;
    public Animator totalCoinsStoreImgAnim;
    public Animator totalCoinsShopImgAnim;

    //GUI TEXT & IMAGE FIELD
    public Image lifeFill;
    public Text lifeCount;
    public Text highScore;
    public Text bestDistance;
    public Text distance;
    public Text upgradeText;
    public Text upgradeHintText;
    public Text upgradeTotalCoins;
    public Text storeTotalCoins;
    public Text shopTotalCoins;
    public Text earnedNowCoins;
    //GAME OBJECT REFERENCE
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject rateUsPanel;
    public GameObject bestScoreObj;
    public GameObject currentScoreObj;
    public GameObject upgradePopup;
    public GameObject storePopup;
    public GameObject shopPopup;
    //MESSAGE BOX & TOAST 

    private Text toastMsg;
    public TextMesh bestScorePopupText;
    public TextMesh currentScorePopupText;
    //Start Values;
    public PhysicsMaterial2D batBounceMaterial;
    public int missCount;
    public GameObject bounceObj;

    //PLAYER & HIT
    public SpriteRenderer playerBat;
    public bool isGameOver;
    private int tmpDistanceCount;
    private int tmpEarnedNow;
    private bool coinsCollected;
    private bool doubleCoinsCollected;
    //GameObject references
    public GameObject topCollider;
    public GameObject totalCoinsObj;
    public GameObject PSUpgradeObj;
    public GameObject PSShopObj;
    public GameObject PSCollectCoinsObj;
    public GameObject PSDoubleCoinsObj;

    public GameObject background1;
    public GameObject background2;
    public GameObject background3;

    //Text : Item price
    public Text[] batPriceText;
    public Text[] ballPriceText;
    //Batprices
    int[] batPrice = new int[] {200, 300, 400, 500, 600, 700, 800, 900 };
    //Ballprices
    int[] ballPrice = new int[] {100, 200, 300, 400, 500, 600, 700, 800 };
    //Sprite References
    public Sprite[] batTextures;

    // Start is used to set variable and get previsous stored value
    // Use this for initialization
    void Awake()
    {
        //GAME CONTROLLER
        if (instance == null)
            instance = this;
        //Life Control
        missCount = 0;
        tmpEarnedNow = 0;
        isGameOver = false;
        //Set Player Index to be used for Create Player
        PlayerPrefs.SetInt("Player0", 0);
        // These four keys are zeroed on every load, so no value from a previous session carries
        // over.
        PlayerPrefs.SetInt("Player1", 0);
        PlayerPrefs.SetInt("Player2", 0);
        PlayerPrefs.SetInt("Player3", 0);
        //Checking First Time Play & Setting Max score, Current Score & Best Distance
        PlayerPrefs.SetInt("BBCurrentScore", 0);

        if (!PlayerPrefs.HasKey("BBHighScore"))
        {
            PlayerPrefs.SetInt("BBHighScore", 0);
        }
        if (!PlayerPrefs.HasKey("BBTotalCoins"))
        {
            PlayerPrefs.SetInt("BBTotalCoins", 0);
        }
        if (!PlayerPrefs.HasKey("BBBestDistanceBoard"))
        {
            PlayerPrefs.SetInt("BBBestDistanceBoard", 0);
        }
        if (!PlayerPrefs.HasKey("BBBatUpgradeStatus"))
        {
            PlayerPrefs.SetInt("BBBatUpgradeStatus", 0);
        }
        if (!PlayerPrefs.HasKey("BBBatUpgradeStrength"))
        {
            // Strength starts at 1 and bounciness at 2, the baselines UpgradeBat builds on.
            PlayerPrefs.SetInt("BBBatUpgradeStrength", 1);
        }
        if (!PlayerPrefs.HasKey("BBBatBounciness"))
        {
            PlayerPrefs.SetFloat("BBBatBounciness", 2f);
        }
        //Upgrade Values
        //Upgrade Status: Show and Bat Play Statement
        if (!PlayerPrefs.HasKey("BatSelected"))
        {
            PlayerPrefs.SetInt("BatSelected", 0);
        }
        if (!PlayerPrefs.HasKey("BallSelected"))
        {
            PlayerPrefs.SetInt("BallSelected", 0);
        }
        if (!PlayerPrefs.HasKey("bat0"))
        {
            // The first bat and the first ball are owned from the start.
            PlayerPrefs.SetInt("bat0", 1);
        }
        if (!PlayerPrefs.HasKey("ball0"))
        {
            PlayerPrefs.SetInt("ball0", 1);
        }
        ResetDistance();
        SetBestDistanceLineOnStart();
        CheckBatTextureStatus(PlayerPrefs.GetInt("BatSelected"));
        CheckBallTextureStatus(PlayerPrefs.GetInt("BallSelected"));
        //Change Bat Texture
        playerBat.sprite = batTextures[PlayerPrefs.GetInt("BatSelected")];
    }

    // Use this for initialization
    void Start()
    {
        // The toast text is expected on the toast panel's first child.
        toastMsg = toastMsgPanelAnim.transform.GetChild(0).GetComponent<Text>();

        // Keeps the best-distance line hidden until a best distance has been recorded once.
        if (PlayerPrefs.GetInt("BBBestDistanceBoard") == 0)
        {
            bestScoreObj.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Pause Game
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Close Pause Panel & Resume Game
            if (pausePanel.activeInHierarchy == true)
            {
                // Escape, which the Android back button sends, closes one panel per press in this
                // order: pause, store, shop, rate us.
                Resume();
            }
            //Close Store Panel
            else if (storePopup.activeInHierarchy == true)
            {
                storePopup.SetActive(false);
            }
            //Close Shop Panel
            else if (shopPopup.activeInHierarchy == true)
            {
                shopPopup.SetActive(false);
            }
            //Close Rate US Panel
            else if (rateUsPanel.activeInHierarchy == true)
            {
                rateUsPanel.SetActive(false);
            }
        }

        //Swing Bat: if input detected and game is not paused and bat upgrade popup is not visible
        if (Input.touchCount > 0)
        {
            // No swings while paused at timeScale 0.
            if (Input.GetTouch(0).phase == TouchPhase.Began && Time.timeScale != 0)
            {
                Touch touch = Input.GetTouch(0);
                // Screen y starts at the bottom, so only taps in the lower three quarters count.
                // On a 1920-pixel-high screen that is below 1440. The top band is left for
                // buttons.
                if (touch.position.y < (Screen.height * 6) / 8f && upgradePopup.activeInHierarchy == false && gameOverPanel.activeInHierarchy == false && storePopup.activeInHierarchy == false)
                {
                    BatSwing();
                }
            }
        }
        //DISTANCE COUNT
        if (Camera.main.transform.position.x > 0)
        {
            // Distance in metres is the camera x times 5, rounded down: x = 12.34 gives 61m. The
            // count only rises here and returns to 0 only in BatSwing.
            if (Mathf.FloorToInt(Camera.main.transform.position.x * 5) > tmpDistanceCount)
            {
                tmpDistanceCount = Mathf.FloorToInt((Camera.main.transform.position.x * 5));
                distance.text = "Current: " + tmpDistanceCount.ToString() + "m";
            }

            // The three backgrounds leapfrog. When the camera passes one, the next is placed
            // 429.75 units ahead of it. This spacing must match the reset positions in
            // ResetBGsPositions.
            if((Camera.main.transform.position.x) >= background1.transform.position.x)
            {
                background2.transform.position = background1.transform.position + new Vector3(429.75f, 0,0);
            }
            if ((Camera.main.transform.position.x) >= background2.transform.position.x)
            {
                background3.transform.position = background2.transform.position + new Vector3(429.75f, 0, 0);
            }
            if ((Camera.main.transform.position.x) >= background3.transform.position.x)
            {
                background1.transform.position = background3.transform.position + new Vector3(429.75f, 0, 0);
            }
        }
    }

    public void ResetBGsPositions()
    {
        // Clearing the collect flags here is what re-enables the collect and double buttons for
        // the next round.
        coinsCollected = false;
        doubleCoinsCollected = false;

        // Start positions are 754.75, then +429.75 = 1184.5, then +429.75 = 1614.25, the same step
        // Update uses.
        background1.transform.position = new Vector3(754.75f,0,0);
        background2.transform.position = new Vector3(1184.5f,0,0);
        background3.transform.position = new Vector3(1614.25f,0,0);
    }

    //Set Best Score Line Position
    public void SetBestScore()
    {
        // Runs as a coroutine because it waits 2.5 seconds before resetting the ball.
        StartCoroutine(EnableScoreLine()); // Show the Score Line position
    }

    void SavePlayerPosition(Vector3 position) // Set Score Line position depending on player position
    {
        PlayerPrefs.SetFloat("PlayerX", position.x);
        PlayerPrefs.SetFloat("PlayerY", position.y);
        PlayerPrefs.SetFloat("PlayerZ", position.z);
    }

    void SetBestDistanceLineOnStart()//Call this on when game opens
    {
        if (PlayerPrefs.GetInt("BBBestDistanceBoard") == 1)
        {
            // The saved point is raised by 0.95 here but by 0.20 when the line is first placed in
            // EnableScoreLine.
            bestScoreObj.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"), bestScoreObj.transform.position.y, bestScoreObj.transform.position.z);
            bestScorePopupText.transform.parent.parent.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"), PlayerPrefs.GetFloat("PlayerY"), PlayerPrefs.GetFloat("PlayerZ")) + (new Vector3(0, 0.95f, 0));
            bestScorePopupText.text = "Best\nDistance\n" + PlayerPrefs.GetInt("BBHighScore") + "m";
            bestScoreObj.SetActive(true);
        }
    }

    //Enable BestScoreLine on current player position
    IEnumerator EnableScoreLine()
    {
        PlayerPrefs.SetInt("BBCurrentScore", tmpDistanceCount);
        // Coins per throw are the throw's distance divided by 40, rounded down by integer
        // division: 95m gives 2 and 39m gives 0. Zero results are never stored.
        int tmp = Mathf.FloorToInt(tmpDistanceCount / 40);
        if(tmp>0)
            tmpScore.Add(tmp);

        // BBCurrentScore was just set from this throw, so this compares the throw against the
        // stored best.
        if (PlayerPrefs.GetInt("BBCurrentScore") > PlayerPrefs.GetInt("BBHighScore"))
        {
            PlayerPrefs.SetInt("BBBestDistanceBoard", 1);
            PlayerPrefs.SetInt("BBHighScore", PlayerPrefs.GetInt("BBCurrentScore"));
            //Post to Online LeaderBoard

            if (PlayGames.isUserAuthenticated())// checking if Google Play isAuthenticated
            {
                PlayGames.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("BBHighScore"));//Android
            }
            GameSound.instance.PlaySound(GameSound.instance.cheerSound);
            bestScoreObj.SetActive(false);
            bestScoreObj.transform.position = new Vector3(BallController.instance.gameObject.transform.position.x, bestScoreObj.transform.position.y, bestScoreObj.transform.position.z);
            bestScorePopupText.transform.parent.parent.transform.position = BallController.instance.gameObject.transform.position + (new Vector3(0, 0.20f, 0));
            bestScorePopupText.text = "Best\nDistance\n" + PlayerPrefs.GetInt("BBHighScore") + "m";
            bestScoreObj.SetActive(true);
            //Player position save to save player position for next time to show Score line on the value
            SavePlayerPosition(bestScoreObj.transform.position);
            // Scaled time, so a pause delays the new ball.
            yield return new WaitForSeconds(2.5f);
            NewBall();
        }
        else
        {
            currentScoreObj.transform.position = new Vector3(BallController.instance.gameObject.transform.position.x, currentScoreObj.transform.position.y, currentScoreObj.transform.position.z);
            currentScorePopupText.transform.parent.parent.transform.position = BallController.instance.gameObject.transform.position + (new Vector3(0, 0.20f, 0));
            currentScorePopupText.text = "Current\nDistance\n" + PlayerPrefs.GetInt("BBCurrentScore") + "m";
            currentScoreObj.SetActive(true);
            yield return new WaitForSeconds(2.5f);
            NewBall();
        }
    }

    public void NewBall()
    {
        // The one-second destroy delay matches the one-second Invoke below, giving the fade time
        // to cover the swap.
        Destroy(BallController.instance.gameObject, 1f);
        topCollider.SetActive(true);
        // Detaches the camera before its target is destroyed.
        CameraFollowNew.instance.target = null;
        Fading.instance.FadeInFadeOut();
        //Invoke: Distance Reset & Allow to throw a new ball
        Invoke("ThrowNewBall", 1f);
    }

    public void ThrowNewBall()
    {
        ResetDistance();
        // Only the display is reset here. tmpDistanceCount returns to 0 on the next BatSwing.
        ThrowControl.instance.StartTime();
        currentScoreObj.SetActive(false);
        bounceObj.SetActive(false);
    }

    public void ResetDistance()
    {
        bestDistance.text = "Best: " + PlayerPrefs.GetInt("BBHighScore") + "m";
        upgradeText.text = (PlayerPrefs.GetInt("BBBatUpgradeStatus")) * 100 +"";
        distance.text = "Current: 0m";
        // Bounciness is reloaded from prefs each round. UpgradeBat adds 0.3 to both the material
        // and the pref, keeping the two in step.
        batBounceMaterial.bounciness = PlayerPrefs.GetFloat("BBBatBounciness");

        if (PlayerPrefs.GetInt("BBBatUpgradeStatus") == 0)
        {
            upgradeText.text = 100 +"";
            upgradeHintText.text = "Increases bat strength by 20%";
        }
        else
        {
            upgradeText.text = (PlayerPrefs.GetInt("BBBatUpgradeStatus")) * 100 + "";
            // Strength starts at 1 and gains 1 per upgrade, so the hint reads 20%, then 40%, 60%
            // and so on.
            upgradeHintText.text = "Increases bat strength by " + (PlayerPrefs.GetInt("BBBatUpgradeStrength"))*20 + "%";
        }
    }

    //Bat Upgrade Method : Upgrade Popup Button
    //First getting values, deducting coins depending on value, increasing upgradePrice, upgrade Strength, Update Text on Screen
    public void UpgradeBat()// Bat Upgrade Process - Need Sound Play
    {
        //Upgrade Status
        if (PlayerPrefs.GetInt("BBBatUpgradeStatus") == 0)
        {
            // Coins are checked before deducting, so this path never drives the total below zero.
            if (PlayerPrefs.GetInt("BBTotalCoins") >= 100)
            {
                StartCoroutine(PlayParticleSystem(PSUpgradeObj));
                GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
                PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") - 100);//Deduct Coin
                // Each upgrade adds 4 to the status, and the next price is status × 100. The first
                // upgrade costs 100 (special case for status 0), then 400, 800, 1200 and so on.
                PlayerPrefs.SetInt("BBBatUpgradeStatus", PlayerPrefs.GetInt("BBBatUpgradeStatus") + 4); //Upgrade Status
                PlayerPrefs.SetInt("BBBatUpgradeStrength", PlayerPrefs.GetInt("BBBatUpgradeStrength") + 1); // Upgrade Strength

                // Animates the shown total from its current text toward the stored total. After a
                // purchase that means counting down.
                StartCoroutine(IncreaseTotalCoins()); // Increase Total Count

                upgradeText.text = (PlayerPrefs.GetInt("BBBatUpgradeStatus")) * 100 + ""; //Price Update
                upgradeHintText.text = "Increases bat strength by " + (PlayerPrefs.GetInt("BBBatUpgradeStrength")) * 20 + "%";//Hit Text
                //Upgrade Physics Material
                batBounceMaterial.bounciness = batBounceMaterial.bounciness + 0.3f;
                PlayerPrefs.SetFloat("BBBatBounciness", PlayerPrefs.GetFloat("BBBatBounciness") + 0.3f);
            }
            else//Open Store Popup
            {
                ShowStorePopupAfterPS();
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("BBTotalCoins") >= PlayerPrefs.GetInt("BBBatUpgradeStatus") * 100)
            {
                StartCoroutine(PlayParticleSystem(PSUpgradeObj));
                GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
                PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") - PlayerPrefs.GetInt("BBBatUpgradeStatus") * 100);
                PlayerPrefs.SetInt("BBBatUpgradeStatus", PlayerPrefs.GetInt("BBBatUpgradeStatus") + 4);
                PlayerPrefs.SetInt("BBBatUpgradeStrength", PlayerPrefs.GetInt("BBBatUpgradeStrength") + 1);

                StartCoroutine(IncreaseTotalCoins());

                upgradeText.text = (PlayerPrefs.GetInt("BBBatUpgradeStatus")) * 100 + "";
                upgradeHintText.text = "Increases bat strength by " + (PlayerPrefs.GetInt("BBBatUpgradeStrength")) * 20 + "%";
                //Upgrade Physics Material
                batBounceMaterial.bounciness = batBounceMaterial.bounciness + 0.3f;
                PlayerPrefs.SetFloat("BBBatBounciness", PlayerPrefs.GetFloat("BBBatBounciness") + 0.3f);
            }
            else//Open Store Popup
            {
                ShowStorePopupAfterPS();
            }
        }
    }

    //Play Particle System
    IEnumerator PlayParticleSystem(GameObject particleSystemObj)
    {
        particleSystemObj.SetActive(true);
        yield return new WaitForSeconds(1f);
        particleSystemObj.SetActive(false);
    }

    //Show Shop Popup
    public void ShowShopPopup()
    {
        StartCoroutine(PlayParticleSystem(PSShopObj));
        GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
        shopTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();
        // The store and shop open 0.8 seconds in, while the one-second particle effect is still
        // playing.
        Invoke("ShowShopObj", 0.8f);
    }

    //Call this method after showing particle system
    void ShowShopObj()
    {
        shopPopup.SetActive(true);
    }

    //Show Store after playing particle system
    public void ShowStorePopupAfterPS()
    {
        StartCoroutine(PlayParticleSystem(PSUpgradeObj));
        GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
        storeTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();
        //CHECKING PRICE
        InApp_NoAds.instance.SetPriceText();
        Invoke("ShowStoreObj", 0.8f);
    }

    //Call this method after showing particle system
    void ShowStoreObj()
    {
        storePopup.SetActive(true);
    }

    //Bat Upgrade System
    //BAT Texture Upgradation
    public void UpgradeBatTexture(int index) //index is the item index
    {
        //Check if it is locked
        if(PlayerPrefs.GetInt("bat" + index) ==  0)
        {
            //Check if have more than or exact as there coin is available
            if(PlayerPrefs.GetInt("BBTotalCoins")>= batPrice[index])
            {
                GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
                //Deduct the coin
                PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") - batPrice[index]);
                //Deduct the price
                StartCoroutine(DecreaseShopTotalCoins(batPrice[index]));
                upgradeTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();

                PlayerPrefs.SetInt("bat"+index, 1); //Unlocked
                PlayerPrefs.SetInt("BatSelected", index); //Set Selected to the index position
                batPriceText[index].text = "Selected";
                CheckBatTextureStatus(index);
            }
            else//Open Store Popup
            {
                // Opens the store immediately, unlike the delayed ShowStorePopupAfterPS used by
                // bat upgrades.
                ShowStorePopup();
            }
        }
        //if the item is unlocked
        else if(PlayerPrefs.GetInt("bat" + index) == 1)
        {
            GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
            PlayerPrefs.SetInt("BatSelected", index); //Set Selected to the index position
            batPriceText[index].text = "Selected";
            CheckBatTextureStatus(index);
        }
    }

    //Check Item Status:
    void CheckBatTextureStatus(int index)
    {
        // The loop marks every other owned item, including the previous selection, as "Owned".
        // Locked items keep their price labels.
        batPriceText[index].text = "Selected";
        //Check all eight items; Ignore that item which is selected (current item)
        for (int a =0;a<8;a++)
        {
            if(PlayerPrefs.GetInt("bat"+a) == 1 && a!=index)
            {
                batPriceText[a].text = "Owned";
            }
        }
    }

    //Ball Upgrade System
    //BALL Texture Upgradation
    public void UpgradeBallTexture(int index) //index is the item index
    {
        //Check if it is locked
        if (PlayerPrefs.GetInt("ball" + index) == 0)
        {
            //Check if have more than or exact as there coin is available
            if (PlayerPrefs.GetInt("BBTotalCoins") >= ballPrice[index])
            {
                GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
                //Deduct the coin
                PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") - ballPrice[index]);
                //Deduct the price
                StartCoroutine(DecreaseShopTotalCoins(ballPrice[index]));
                upgradeTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();

                PlayerPrefs.SetInt("ball" + index, 1); //Unlocked
                PlayerPrefs.SetInt("BallSelected", index); //Set Selected to the index position
                ballPriceText[index].text = "Selected";
                CheckBallTextureStatus(index);
            }
            else//Open Store Popup
            {
                ShowStorePopup();
            }
        }
        //if the item is unlocked
        else if (PlayerPrefs.GetInt("ball" + index) == 1)
        {
            GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
            PlayerPrefs.SetInt("BallSelected", index); //Set Selected to the index position
            ballPriceText[index].text = "Selected";
            CheckBallTextureStatus(index);
        }
    }

    //Check Item Status:
    void CheckBallTextureStatus(int index)
    {
        ballPriceText[index].text = "Selected";
        //Check all eight items; Ignore that item which is selected (current item)
        for (int a = 0; a < 8; a++)
        {
            if (PlayerPrefs.GetInt("ball" + a) == 1 && a != index)
            {
                ballPriceText[a].text = "Owned";
            }
        }
    }

    IEnumerator DecreaseShopTotalCoins(int decreaseValue)
    {
        // The shop total text must hold plain integer text. ShowShopPopup fills it from prefs.
        int start = int.Parse(shopTotalCoins.text);
        float duration = 1f;
        int end = start - decreaseValue;

        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            // Lerp with t = timer over one second, fed its own previous result, eases toward end.
            // The last shown value can differ slightly from the stored total.
            start = (int)Mathf.Lerp(start, end, timer);
            shopTotalCoins.text = start.ToString();
            yield return null;
        }
    }

    //Bat Swing;
    public void BatSwing()
    {
        if (!CollisionDetector.ballCollided)
        {
            // The count restarts only when a new swing is allowed, which is while no ball has
            // collided.
            tmpDistanceCount = 0;
            CollisionDetector.instance.Fire();
        }
    }

    //Pause Resume Button Method
    public void Pause()
    {
        // With timeScale 0, Invoke calls and WaitForSeconds coroutines stall until Resume.
        Time.timeScale = 0;
        OnClickShowFunction(pausePanel);
    }

    public void Resume()
    {
        Time.timeScale = 1;
        OnClickHideFunction(pausePanel);
    }

    //Restart Button Method on Pause Panel : Restart the Current Scene
    public void Restart()
    {
        // timeScale is global and survives a scene load, so it is restored before reloading.
        Time.timeScale = 1;
        //Reset game values and configuration
        RewardVideoAds.instance.RequestRewardedVideo();
        Ads.adsInstance.RequestInterstitial();

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); // Reload Current Scene
    }

    //Home Button Method on Pause Panel : Load Game Start Scene
    public void Home()
    {
        Time.timeScale = 1;
        //Reset game values and configuration
        RewardVideoAds.instance.RequestRewardedVideo();
        Ads.adsInstance.RequestInterstitial();

        SceneManager.LoadScene(0); // Load Start Scene
    }

    public void GameOver()
    {
        isGameOver = true;
        Ads.adsInstance.RequestInterstitial();
        ///Update Values of the Status Board Here

        upgradeTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();

        // Repeats the high score update done in EnableScoreLine. It has no effect when that
        // already ran.
        if (PlayerPrefs.GetInt("BBCurrentScore") > PlayerPrefs.GetInt("BBHighScore"))
        {
            PlayerPrefs.SetInt("BBHighScore", PlayerPrefs.GetInt("BBCurrentScore"));
        }

        totalCoinsObj.SetActive(true);// show total coins gameobject
        PlayGames.instance.GetScores();
        ShowBatUpgradePopup();
    }

    //Show Upgrade Popup:Called from game over method and store & shop buttons on upgrade popup
    public void ShowBatUpgradePopup()
    {
        upgradeTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();

        if (tmpScore.Count > 0)
        {
            // The reward is the single best throw's coins, not the sum. Throws of 95m and 130m
            // store [2, 3] and pay 3.
            earnedNowCoins.text = tmpScore.Max().ToString();//gettin max item of the tmpscore list
        }
        else
        {
            earnedNowCoins.text = "0";
        }
        // tmpEarnedNow is parsed back from the shown text, so every later credit uses the number
        // the player saw.
        tmpEarnedNow = int.Parse(earnedNowCoins.text);

        upgradePopup.SetActive(true);
    }

    public void ShowStorePopup() //Show Store popup to buy coins
    {
        InApp_NoAds.instance.SetPriceText();//CHECKING PRICE

        storeTotalCoins.text = PlayerPrefs.GetInt("BBTotalCoins").ToString();
        storePopup.SetActive(true);
    }


    //Show LeaderBoard
    public void showLeaderBoard()
    {

        if (PlayGames.isUserAuthenticated())
        {
            PlayGames.ShowLeaderboardsUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {

            });
        }
    }

    //Show Toast
    public void makeToast(string toast, int length)
    {
        // Calls an Android Java class, so this works only in an Android player. The using block
        // disposes of the Java reference.
        using (AndroidJavaObject javaObject = new AndroidJavaObject("com.nevzatarman.unityextras.UnityExtras"))
        {
            javaObject.Call("makeToast", toast, length);
        }
    }

    //Collect Coins from Distance Count
    public void CollectCoins()
    {
        highScore.text = "Best Distance: \n " + PlayerPrefs.GetInt("BBHighScore") + " m";
        // Credits without checking coinsCollected. BatUpgradeNextButton only calls this when
        // neither flag is set.
        PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") + tmpEarnedNow);
        OnClickShowFunction(gameOverPanel);
        tmpScore.Clear();
        //--------Show Ads after collecting coins and upgrading bat 

        if(RewardVideoAds.instance.isAdLoaded() && (PlayerPrefs.GetInt("BBNoAds")!=1))
        {
            RewardVideoAds.instance.ShowRewardedVideo();
        }
        else
        {
            Ads.adsInstance.ShowInterstitial();
        }
    }

    //Collect Coins for upgrade options
    public void CollectCoinsForBatUpgrade()
    {
        StartCoroutine(PlayParticleSystem(PSCollectCoinsObj));
        // A failing sound call is logged, and the coin logic below still runs.
        try
        {
            GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Exception Error : " + e.Message);
        }
        // Collecting is refused once coins were collected, or once doubling was chosen and the
        // reward was granted.
        if(coinsCollected || (doubleCoinsCollected == true && RewardVideoAds.instance.isRewarded == true))
        {
            makeToast("Already you collected all the coins",1);
        }
        else if (int.Parse(earnedNowCoins.text) <= 0)
        {
            makeToast("Sorry! you have not earned enough coins to collect",1);
        }
        else
        {
            coinsCollected = true;
            PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") + tmpEarnedNow);
            //Decrease Earned Coins on next screen
            StartCoroutine(DecreaseEarnedNowCoins());
            //Increase Total Coins
            StartCoroutine(IncreaseTotalCoins());
        }
    }

    //DecreaseEarnedNowCoins
    public IEnumerator DecreaseEarnedNowCoins()
    {
        int start = int.Parse(earnedNowCoins.text);
        float duration = 1.5f;
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            start = (int)Mathf.Lerp(start, 0, timer);
            earnedNowCoins.text = start.ToString();
            yield return null;
        }
        // Forces exactly 0, since the truncated lerp may stop above it.
        earnedNowCoins.text = (0).ToString();
    }
    //INCREASE TOTAL COINS USING TIMELAPSED METHOD
    public IEnumerator IncreaseTotalCoins()
    {
        // The shown total must hold plain integer text, or int.Parse throws.
        int start = int.Parse(upgradeTotalCoins.text);
        float duration = 1.5f;
        // Rebind resets the animator to its default state so the coin animation replays on every
        // call.
        totalCoinsImgAnim.Rebind();
        totalCoinsImgAnim.enabled = true;
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            // The target is read from prefs every frame, so coins credited during the animation
            // are followed. Because start is fed back in and cast to int, the count eases toward
            // the target rather than moving linearly.
            start = (int)Mathf.Lerp(start, PlayerPrefs.GetInt("BBTotalCoins"), timer);
            upgradeTotalCoins.text = start.ToString();
            yield return null;
        }
        totalCoinsImgAnim.SetInteger("state", 1);
        // Writes the exact total, since the truncated lerp can stop short of it.
        upgradeTotalCoins.text = (PlayerPrefs.GetInt("BBTotalCoins")).ToString();

        yield return new WaitForSeconds(2f);
        totalCoinsImgAnim.enabled = false;
    }

    //Double the collected coins for bat upgrades
    public void DoubleTheCoinsForBatUpgrade()
    {
        StartCoroutine(PlayParticleSystem(PSDoubleCoinsObj));
        try
        {
            GameSound.instance.PlaySound(GameSound.instance.batUpgrade);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Exception Error : " + e.Message);
        }
        // Only one doubling per round. A doubling without a prior collect credits twice the amount
        // through ShowGameOverAfterWatchVideo.
        if (doubleCoinsCollected)
        {
            makeToast("Sorry! you have already doubled your coins", 1);
        }
        else if (!coinsCollected && int.Parse(earnedNowCoins.text) <= 0)
        {
            makeToast("Sorry! you have not earned enough coins to double it", 1);
        }
        else if(!(RewardVideoAds.instance.isAdLoaded()))
        {
            makeToast("Sorry! video is not ready to be shown", 1);
        }
        else if(coinsCollected == true && doubleCoinsCollected == false)
        {
            doubleCoinsCollected = true;
            RewardVideoAds.doubleCoinsClicked = true;
            RewardVideoAds.instance.ShowRewardedVideo();
        }
        else if(coinsCollected == true && doubleCoinsCollected == true)
        {
            makeToast("Already you collected all the coins", 1);
        }
        else
        {
            doubleCoinsCollected = true;
            RewardVideoAds.doubleCoinsClicked = true;
            RewardVideoAds.instance.ShowRewardedVideo();
        }
    }

    //Ads showing when watch RewardedVideo
    //Auto show interstitialAd 
    //When video is watched
    //check and call this function from EventRewarded() function of rewardVideoAds.cs script
    public void ShowGameOverAfterWatchVideo()
    {
        // Settles a rewarded video. If doubling came after a normal collect, one more tmpEarnedNow
        // is added, so 3 earned becomes 3 + 3 = 6. If doubling came without a collect, twice the
        // amount is added at once.
        if (doubleCoinsCollected)
        {
            if (coinsCollected)
            {
                PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") + tmpEarnedNow);
                StartCoroutine(IncreaseTotalCoins());
            }
            else
            {
                PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") + (tmpEarnedNow * 2));
                StartCoroutine(IncreaseTotalCoins());
            }
            StartCoroutine(DecreaseEarnedNowCoins());
        }
        else
        {
            // With doubleCoinsCollected false, the video was not started from the double button.
            // This branch still credits twice tmpEarnedNow and moves on to the game over panel.
            highScore.text = "Best Distance: \n " + PlayerPrefs.GetInt("BBHighScore") + " m";
            PlayerPrefs.SetInt("BBTotalCoins", PlayerPrefs.GetInt("BBTotalCoins") + (tmpEarnedNow * 2));
            //Decrease Earned Coins on next screen
            StartCoroutine(DecreaseEarnedNowCoins());
            totalCoinsObj.SetActive(false);
            OnClickShowFunction(gameOverPanel);
            tmpScore.Clear();
        }
    }

    //When + button is Pressed to close Upgrade Popup
    public void BatUpgradeNextButton()
    {
        upgradePopup.SetActive(false);

        //Coins already all collected dont need to collect again
        //Just normaly proceed to game over panel
        if (coinsCollected || doubleCoinsCollected)
        {
            highScore.text = "Best Distance: \n " + PlayerPrefs.GetInt("BBHighScore") + " m";
            totalCoinsObj.SetActive(false);
            OnClickShowFunction(gameOverPanel);
            tmpScore.Clear();
            //--------Show Ads after collecting coins and upgrading bat 
            if (RewardVideoAds.instance.isAdLoaded() && (PlayerPrefs.GetInt("BBNoAds") != 1))
            {
                RewardVideoAds.instance.ShowRewardedVideo();
            }
            else
            {
                Ads.adsInstance.ShowInterstitial();
            }
        }
        else
        {
            CollectCoins();
        }
    }

    public void UpdateLife()
    {
        // The label stops updating once missCount passes 3, but the bar keeps filling.
        if (missCount <= 3)
        {
            lifeCount.text = missCount + "/3";
        }
        IncreaseLifeFill(0.333f);
    }

    public void IncreaseLifeFill(float value)
    {
        StartCoroutine(IncreaseLifeFillBar(value));
    }

    private IEnumerator IncreaseLifeFillBar(float value)
    {
        tmpLifeFill = tmpLifeFill + value;
        var tm = lifeFill.fillAmount;//current filled value;;
        float tmpValue = tmpLifeFill; //required filled value;
        // The bar grows by one full unit per second of scaled time until it reaches the running
        // target in tmpLifeFill. Calls that overlap each start their own coroutine.
        while (lifeFill.fillAmount < tmpValue)
        {
            tm += Time.deltaTime;
            lifeFill.fillAmount = tm / 1f;
            yield return 0;
        }
        //If lifeFill => more than .95 set to 1 and end the game
        if (lifeFill.fillAmount >= 0.95f)
        {
            lifeFill.fillAmount = 1;
            GameOver();
        }
    }

    public void ShowToast(string toastMsgTxt)
    {
        toastMsg.text = toastMsgTxt;
        // Rebind restarts the toast animation even if one is already showing.
        toastMsgPanelAnim.Rebind();
        toastMsgPanelAnim.enabled = true;
    }

    //Open Panel
    public void OnClickShowFunction(GameObject obj)
    {
        obj.SetActive(true);
    }

    //Close Panel
    public void OnClickHideFunction(GameObject obj)
    {
        obj.SetActive(false);
    }
}
