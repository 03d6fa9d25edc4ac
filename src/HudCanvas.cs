/*
 * Awake caches the child widgets by path, Start sets defaults, and the write-only properties push
 * values into sliders, meters and text. Update mirrors the event-system selection into animation
 * and a click sound, forwards Submit as pointer down and up, and routes Escape to an overridable
 * back handler. A pause set to true is deferred to LateUpdate, while false applies at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class HudCanvas : HudBase {
	// Protected variables.
	protected Global global;

	// Private variables.
	private Rocket rocket;
	private GameObject selected;
	private bool longPressed;

    private GameObject bottom;
	private GameObject health;
	private GameObject ammo;
	private GameObject speed;
	private GameObject distance;
    private GameObject fuel;
    private GameObject nitro;
    private GameObject selfDestructButton;
    private GameObject backButton;
	private GameObject tweetButton;

	private GameObject prevSelectedHudObject;
	bool performPause;
    bool adBannerVisible;
    
    

	void Awake() {
		// Find global.
		global = GameObject.Find("/Global").GetComponent<Global>();

		// Find variables.
		rocket = GameObject.FindGameObjectWithTag("Player").GetComponent<Rocket>();

        bottom = transform.FindChild("Bottom").gameObject;
		health = transform.FindChild("Bottom/Health").gameObject;
		ammo = transform.FindChild("Bottom/Ammo").gameObject;
		speed = transform.FindChild("Bottom/Meter/Speed").gameObject;
		distance = speed.transform.FindChild("Distance").gameObject;
        fuel = transform.FindChild("Bottom/Meter/Fuel").gameObject;
        nitro = transform.FindChild("Bottom/Meter/Nitro").gameObject;
        selfDestructButton = transform.FindChild("Bottom/SelfDestruct").gameObject;
		backButton = transform.FindChild("Back").gameObject;
		tweetButton = transform.FindChild("Tweet").gameObject;
    }



    protected void Start() {
        // Records whether the banner was already showing before this HUD touches ads, so unpausing
        // later does not hide it.
        adBannerVisible = global.Ads.IsBannerVisible;
        base.Start();

        // Adjust for Android TV (as the display is normally large that the text is too small).
        if (UnityHelper.IsAndroidTV) {
            // Multiplying by 0.7 shrinks the reference resolution, for example 1920x1080 to
            // 1344x756, which enlarges the UI when the scaler scales with screen size.
            GetComponent<CanvasScaler>().referenceResolution *= 0.7f;
        }

        // Default to not to show self destruct button.
        SelfDestructVisible = false;
		BackButtonVisible = false;

		// Default to not to show tweet.
		tweetButton.SetActive(false);

		// Default meters.
		Fuel = 100;
        Nitro = 100;

		// Start unpaused.
		Paused = false;
	}



	/**
	 * Checks and pause the game afterwards (so it can respond to button clicks properly).
	 */
	void LateUpdate() {
		// Pausing here, after Update and the UI handlers, lets this frame's button clicks finish
		// first.
		if (performPause) {
			Pause(true);
			performPause = false;
		}
	}



	void Update() {
		base.Update();

		// Play click sound only when the button is changed. Update animation button selected status.
		if(selected != EventSystem.current.currentSelectedGameObject) {
			// Reset selected status.
			if(selected != null && selected.GetComponent<Animator>() != null) {
				selected.GetComponent<Animator>().SetBool("Selected", false);
			}
			
			// Set selected status.
			selected = EventSystem.current.currentSelectedGameObject;
			if(selected != null && selected.GetComponent<Animator>() != null) {
				selected.GetComponent<Animator>().SetBool("Selected", true);
				// Moving it last among its siblings draws it above them.
				selected.GetComponent<RectTransform>().SetAsLastSibling();
				global.AudioMgr.PlaySound("Click");
			}
		}

		// Execute pointer down event.
		if (Input.GetButton("Submit") && selected) {
			// Holding Submit sends a pointer down every frame, and releasing it sends one pointer
			// up, so controller input can drive press-and-hold buttons.
			ExecuteEvents.Execute<IPointerDownHandler>(selected, new PointerEventData(EventSystem.current), 
                ExecuteEvents.pointerDownHandler);
			longPressed = true;
		} else if(longPressed) {
			ExecuteEvents.Execute<IPointerUpHandler>(selected, new PointerEventData(EventSystem.current),
                ExecuteEvents.pointerUpHandler);
			longPressed = false;
		}

		// Respond to back button.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			OnHardwareBackPressed();
		}
	}



    /// <summary>
    /// Losing focus pauses through the deferred path, and regaining it unpauses at once.
    /// </summary>
    void OnApplicationPause(bool pause) {
        this.Paused = pause;
    }

    public bool Paused {
        get {
            // The state is read from AudioListener.pause, so a pause requested this frame still
            // reads false until LateUpdate applies it.
            return AudioListener.pause;
        }
        set {
			if (value) {
				performPause = true;
			} else {
				Pause(false);
			}
        }
    }



	private void Pause(bool value) {
		AudioListener.pause = value;
        Camera.main.GetComponent<CameraController>().Paused = value;
		transform.FindChild("Pause/Text").gameObject.SetActive(value);
		transform.FindChild("Pause/Resume").gameObject.SetActive(value);
        bottom.SetActive(!value);

		// Show pause text.
		if(value) {
			// Remembers the focused control so unpausing can restore it, then focuses Resume for
			// controller navigation.
			prevSelectedHudObject = EventSystem.current.currentSelectedGameObject;
			EventSystem.current.SetSelectedGameObject(transform.FindChild("Pause/Resume").gameObject);

            // Show bottom banner.
            this.adBannerVisible = global.Ads.IsBannerVisible;
			// The banner state is recorded just before showing it, so a banner that was already up
			// stays up on resume.
			global.Ads.ShowBottomBanner();
		} else {
			EventSystem.current.SetSelectedGameObject(prevSelectedHudObject);

            // Hide bottom banner unless the ad was visible.
		    if (!adBannerVisible) {
                global.Ads.HideBottomBanner();
            }
		}
	}



	public void OnResumeClick() {
		Paused = false;
	}



	public void OnSelfDestructClick() {
        rocket.Explode();
		global.Social.ReportAchievement(Soc.AchievementSelfDestrucion);
    }



    public float Health {
		get {
			return health.GetComponent<Slider>().value;
		}
		set {
			health.GetComponent<Slider>().value = value;
		}
	}



    public float Ammo {
        set {
            ammo.GetComponentInChildren<Text>().text = ((int) value).ToString();
        }
    }

    public float Speed {
		set {
			speed.GetComponent<AnalogMeter>().Value = value;
		}
	}

	public int Distance {
		set {
			// Zero-padded to six digits, so 4521 shows as 004521; larger values print in full.
			distance.GetComponent<Text>().text = string.Format("{0:000000}", value);
		}
	}

    public float Fuel {
        set {
            fuel.GetComponent<AnalogMeter>().Value = value;
        }
    }

    public float Nitro {
        set {
            nitro.GetComponent<AnalogMeter>().Value = value;
        }
    }

    public bool SelfDestructVisible {
        set {
            // Showing the button also focuses it so controller users land on it; hiding it does
            // not move focus.
            selfDestructButton.SetActive(value);
            if (value == true)
                EventSystem.current.SetSelectedGameObject(selfDestructButton);
        }
    }

	public bool BackButtonVisible {
		get {
			return backButton.activeSelf;
		}
		set {
			backButton.SetActive(value);
			if (value == true)
				EventSystem.current.SetSelectedGameObject(backButton);
		}
	}

	public bool TweetButtonVisible {
		set {
            // Because Android TV has no native Twitter intent. Only Android has proper share Intent.

            if (!UnityHelper.IsAndroidTV) {
                // On Android TV the setter does nothing, so the button stays inactive as Start
                // left it.
                tweetButton.SetActive(value);
            }
		}
	}

    public bool SpeedVisible {
        set {
            speed.SetActive(value);
        }
    }



    public bool FuelVisible {
        set {
            fuel.SetActive(value);
        }
    }



    public bool NitroVisible {
        set {
            nitro.SetActive(value);
        }
    }



    public bool HealthVisible {
        set {
            health.SetActive(value);
        }
    }



    public bool AmmoVisible {
        set {
            ammo.SetActive(value);
        }
    }



	protected virtual void OnHardwareBackPressed() {
		Paused = !Paused;	// Back button pause the game instead.
	}
}
