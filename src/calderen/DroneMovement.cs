/*
 * Drives a side-scrolling drone level. Each frame the camera object is pushed right, and the drone
 * eases toward the vertical input direction while staying inside the main camera's visible height.
 * A "ground" trigger spawns an effect, plays a sound and takes a life. It then either ends the
 * game with die(0), or hides the drone and freezes scrolling and boost until OnCamSetup's revive
 * sets isMoving and keyPress again. A "finish" trigger ends the game with die(1).
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Data;
using EduUtils.Visual;
using EduUtils.Common;

public class DroneMovement : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip badFX;

    public GameObject ToonSmashFX;

    public float moveSpeed = 5f; 

	public float acceleration = 1f;

    public GameObject cam;

    Vector2 moveDirection = Vector2.zero;

    public bool isMoving = true;

    Vector3 DronInitialPosition;

    SoundManager sManager;
    SoundClip badFXClip;

    float speed = 3f;
    [HideInInspector]
    public bool keyPress = true;

    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;
    }

    void Update() {
        if (isMoving) {
            // Translate uses the speed chosen on the previous frame, because speed is set after
            // this line. At 60 fps, 3 * 1/60 moves the camera 0.05 units per frame.
            cam.transform.Translate(speed * Time.deltaTime, 0f, 0f);

            // Holding D raises the scroll speed from 3 to 5, but only while keyPress is set; a
            // crash clears keyPress.
            if (Input.GetKey(KeyCode.D) && keyPress) {
                speed = 5f;
            } else {
                speed = 3f;
            }
        }

        float vertical = 0f;
        vertical = Input.GetAxisRaw("Vertical");
        Vector2 direction = new Vector2(0, vertical).normalized;
        Move(direction);
    }

	void Move(Vector2 direction) {
		// MoveTowards lets moveDirection change by at most acceleration * deltaTime per frame.
		// With acceleration 1, going from still to full speed takes one second, and so does
		// stopping.
		moveDirection = Vector2.MoveTowards(moveDirection, direction, acceleration * Time.deltaTime);
        Vector2 min = Camera.main.ViewportToWorldPoint(new Vector2(0, 0));
        Vector2 max = Camera.main.ViewportToWorldPoint(new Vector2(1, 1));
        Vector2 pos = transform.position;
        pos += moveDirection * moveSpeed * Time.deltaTime;
        // Only y is clamped, between the bottom and top of the main camera's viewport. Direction
        // always has x = 0, so the drone never drifts sideways on its own.
        pos.y = Mathf.Clamp(pos.y, min.y, max.y);
		transform.position = pos;
	}

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "ground") {
            Instantiate(ToonSmashFX, transform.position, Quaternion.identity);
            sManager.Play(badFXClip);
            // A result of 0 from decreaseLifes ends the game; any other result starts the
            // hide-and-revive path.
            if (lifeHUD.decreaseLifes() == 0) {
                die(0);
            } else {
                // Deactivating the object stops its Update, so the drone stays still and hidden
                // until OnCamSetup reactivates it.
                this.gameObject.SetActive(false);
                isMoving = false;
                keyPress = false;
            }
        } else if (collision.tag == "finish") {
            isMoving = false;
            Debug.Log("You Win!!!....GOOD");
            die(1);
        }
    }
}
