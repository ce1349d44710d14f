using UnityEngine;

public class Gun : MonoBehaviour
{
	public static bool allowShoot;

	public GameObject[] guns;
	public int[] bodyDamage;
	public GameObject bullet;
	public float bulletSpeed = 300f;
	public GUIStyle fireButton;
	public AudioClip fireFX;
	public float turnSpeed = 30f;

	private int damage;
	private bool firePressed;
	private Vector3 input;
	private Vector3 rot;

	void Start()
	{
		allowShoot = true;

		int gun = PlayerPrefs.GetInt("Gun");
		for(int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActive(i == gun);
		}
		damage = bodyDamage[gun];

		rot = this.transform.localEulerAngles;
		fireButton.fontSize = Screen.width * 35 / 1000;
	}

	bool CanShoot()
	{
		return allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver;
	}

	void Update()
	{
		input = Application.platform == RuntimePlatform.Android ? AccelerometerCalibrator.CalliberatedInput : new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);

		rot.y += input.x * turnSpeed * Time.deltaTime;
		rot.x -= input.y * turnSpeed * Time.deltaTime;
		this.transform.localEulerAngles = rot;

		if((Input.GetKeyDown(KeyCode.Space) || firePressed) && CanShoot())
		{
			Fire();
		}
		firePressed = false;
	}

	void Fire()
	{
		AnimalBehavior.gunFire = true;
		audio.PlayOneShot(fireFX);

		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.forward, out hit, 1000))
		{
			if(hit.collider.tag == "Head" || hit.collider.tag == "Body")
			{
				AnimalBehavior animal = hit.transform.root.GetComponent<AnimalBehavior>();
				if(animal && animal.health > 0)
				{
					bool head = hit.collider.tag == "Head";
					if(head)
					{
						animal.health = 0;
						PlayerPrefs.SetInt("HeadShots", PlayerPrefs.GetInt("HeadShots") + 1);
					}
					else
					{
						animal.health -= damage;
						if(animal.health < 0)
							animal.health = 0;
					}

					// Killing the last target sends the bullet cam, which calls GotHit when it arrives
					if(animal.health <= 0 && animal.thisIsTarget && GamePlayScript.targetNumber == 1)
					{
						animal.Stop();
						allowShoot = false;
						GameObject shot = (GameObject)Instantiate(bullet, transform.position, transform.rotation);
						shot.rigidbody.velocity = transform.forward * bulletSpeed;
						shot.GetComponent<SniperBulletACam>().SetTarget(hit);
					}
					else
					{
						animal.GotHit(head ? "Head Shot" : "Body Shot", head ? "Head" : "Body");
					}
				}
			}
		}
	}

	void OnGUI()
	{
		if(CanShoot())
		{
			if(GUI.Button(new Rect((Screen.width * 0.78f), (Screen.height * 0.75f), (Screen.width * 0.2f), (Screen.height * 0.2f)), "FIRE", fireButton))
			{
				// Taken in the next Update, as Space's shot is
				firePressed = true;
			}
		}
	}
}
