/*
 * Runs a main menu whose four buttons are 3D colliders, picked by raycasting from the main camera
 * at the pointer. Start probes the network, starts the ad service if online, caches each button's
 * scale and keeps one ad object and one background across scene loads. Update acts on a release
 * over a button (load the level, show an ad, open a page, quit) and enlarges whichever button the
 * held pointer is over.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;

public class Menu : MonoBehaviour {

    private GameObject play;
    private GameObject moregames;
    private GameObject rateit;
    private GameObject quit;
    private GameObject loadingcam;
    private Vector3 play_scale;
    private Vector3 moregames_scale;
    private Vector3 rateit_scale;
    private Vector3 quit_scale;
    /// <summary>
    /// Statics outlive scene reloads, so returning to this menu sees isAd/isBG already true and
    /// ad/bg still pointing at the objects kept from the first visit.
    /// </summary>
    public static bool isAd = false;
    public static bool isBG = false;
    public static bool isInternet = false;
    public static GameObject ad;
    public static GameObject bg;
    public static bool ismusic = true;
    public static bool isbgmusic = true;
    private Ray r;
    private RaycastHit hitinfo;

    // Use this for initialization
    void Start() {
        // Blocking HTTP probe on the main thread; its result decides whether any ad call is made
        // later.
        if (CheckForInternetConnection()) isInternet = true;
        else isInternet = false;

        if (isInternet) {
                try
                {
                        AdunionIns.Instance.InitAdunionInsCs();
                }
                catch (Exception e)
                {
                        // A failed ad start is treated like no connection, so the later
                        // isInternet-guarded ad calls are skipped.
                        isInternet = false;
                }
         }

        // Find returns null for a missing name, and the scale reads below would then throw.
        play = GameObject.Find("play");
        rateit = GameObject.Find("rateit");
        moregames = GameObject.Find("moregames");
        quit = GameObject.Find("quit");

        loadingcam = GameObject.Find("loadingcam");

        // Original scales are cached so the 1.3x highlight can be undone without growing on each
        // frame.
        play_scale = play.transform.localScale;
        moregames_scale = moregames.transform.localScale;
        rateit_scale = rateit.transform.localScale;
        quit_scale = quit.transform.localScale;

        // The first visit keeps the scene's ad object and renames it "ad1", so on a reload
        // Find("ad") matches only the new duplicate, which is destroyed.
        if (!isAd) {
            ad = GameObject.Find("ad");
            DontDestroyOnLoad(ad);
            isAd = true;
            ad.AddComponent<BannerAdController>();
            ad.name = "ad1";
        } else if (GameObject.Find("ad"))
            Destroy(GameObject.Find("ad"));


        if (!isBG) {
            bg = GameObject.Find("bg");
            DontDestroyOnLoad(bg);
            isBG = true;
            bg.name = "bg1";
        } else if (GameObject.Find("bg"))
            Destroy(GameObject.Find("bg"));

        // Uses the static bg, which is the kept object even when this scene's copy was just
        // destroyed.
        bg.transform.position = Camera.main.transform.position;
    }

    // Update is called once per frame
    void Update() {
        r = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Buttons react on release, not press, matched by collider object name.
        if (Input.GetMouseButtonUp(0)) {
            if (Physics.Raycast(r, out hitinfo)) {
                if (hitinfo.collider.gameObject.name == "play") {
                    // loadingcam is set to unit scale before loading a level or quitting.
                    loadingcam.transform.localScale = new Vector3(1, 1, 1);
					if(isInternet){try{AdunionIns.Instance.ShowFullScreenAdCs("gamestart");} catch(Exception e){ isInternet = false;}}
                    Application.LoadLevel("Main");

                } else if (hitinfo.collider.gameObject.name == "rateit") {
                   if(isInternet){ AdunionIns.Instance.ShowFullScreenAdCs("gamedetail");}

                } else if (hitinfo.collider.gameObject.name == "moregames") {
                    Application.OpenURL("http://list.example/android?language=en&tag=gamelist");
                } else if (hitinfo.collider.gameObject.name == "quit") {
                   try{  AdunionIns.Instance.DestroyAdsCs();}
					catch(Exception e)
                        {
                            isInternet = false;
                        }
                                       loadingcam.transform.localScale = new Vector3(1, 1, 1);
                    Application.Quit();

                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }

        // Highlight while held, e.g. a cached scale (2,2,1) becomes (2.6,2.6,1.3).
        if (Physics.Raycast(r, out hitinfo) && Input.GetMouseButton(0)) {

            if (hitinfo.collider.gameObject.name == "play") {
                hitinfo.collider.gameObject.transform.localScale = play_scale * 1.3f;
            } else if (hitinfo.collider.gameObject.name == "rateit") {
                hitinfo.collider.gameObject.transform.localScale = rateit_scale * 1.3f;
            } else if (hitinfo.collider.gameObject.name == "moregames") {
                hitinfo.collider.gameObject.transform.localScale = moregames_scale * 1.3f;
            } else if (hitinfo.collider.gameObject.name == "quit") {
                hitinfo.collider.gameObject.transform.localScale = quit_scale * 1.3f;
            } else {
                // All four reset only when the held ray hits some other collider; a miss leaves
                // scales unchanged.
                play.transform.localScale = play_scale;
                rateit.transform.localScale = rateit_scale;
                moregames.transform.localScale = moregames_scale;
                quit.transform.localScale = quit_scale;
            }
        }
    }

    /// <summary>
    /// True only if opening the stream succeeds; any exception gives false, and finally disposes
    /// both objects whichever path is taken.
    /// </summary>
    public bool CheckForInternetConnection() {
        WebClient webClient = null;
        Stream stream = null;
        try {
            webClient = new System.Net.WebClient();
            stream = webClient.OpenRead("http://www.google.com");
            return true;
        } catch (Exception e) {
            return false;
        } finally {
            if (webClient != null) {
                webClient.Dispose();
            }
            if (stream != null) {
                stream.Dispose();
            }
        }
    }
}
