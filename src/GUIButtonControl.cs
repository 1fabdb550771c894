/*
 * Drives one on-screen GUITexture weapon button. A press over the texture spawns the weapon prefab
 * near the ship according to the weapon's tag, plays a sound, and disables the button until
 * timeDisabled seconds pass. LaunchMissile fires the nuclear missile from missilePos and spends
 * one of GameManager.currentNuclears. LaunchNuclear hits every Submarine in the scene. The methods
 * share isEnabled, timer and desireColor, and ResetTexture restores desireColor 0.2 seconds after
 * the press highlight.
 */
using UnityEngine;

[System.Serializable]
public class GUIButtonControl : MonoBehaviour
{
	public float timeDisabled;
	public Ship ship;
	public GameObject weapon;
	public Transform missilePos;

	private Color hilightedColor = new Color(0.4f,0.4f,0.4f,1);
	private Color normalColor = new Color(0.4f,0.4f,0.4f,0.5f);
	private Color disabledColor = new Color(0.4f,0.48f,0.4f,0.1f);
	private Color desireColor;

	private bool isEnabled;

	public GameObject buttonMissile;

	private float timer;

	public void Start ()
	{
		// On screens wider than 750 pixels, only the button named buttonCharge is moved, to
		// viewport x 0.868.
		if(Screen.width>750)
		{
			if(transform.name=="buttonCharge")
			{
				Vector3 pos=transform.position;
				pos.x=0.868f;
				transform.position=pos;
			}
		}

		// Starting the timer at timeDisabled means no cooldown is pending, so the button is usable
		// at once.
		timer = timeDisabled;
		isEnabled = true;
		GetComponent<GUITexture>().color = normalColor;
		// This sets the component's enabled flag, not isEnabled. With no counters or nuclears
		// left, Update stops running entirely.
		if      (weapon.gameObject.tag == "counter_group")    enabled = (GameManager.currentCounters > 0);
		else if (weapon.gameObject.tag == "missile_nuclear")    enabled = (GameManager.currentNuclears > 0);
		if(enabled)
			GetComponent<GUITexture>().color = normalColor;
		else
			GetComponent<GUITexture>().color = disabledColor;
	}

	public void Update()
	{
		if(ship.isAlive)
		{
			if(isEnabled)
			{
				if(CheckHitTexture())
				{
					// Weapons spawn 0.4 below the ship by default, counters 0.7 below, and the
					// nuclear mine at the ship's own height.
					Vector3 position = new Vector3((ship.transform.position.x),(ship.transform.position.y - 0.4f),0);
					if(weapon.gameObject.tag == "counter_group")
					{
						position = new Vector3((ship.transform.position.x),(ship.transform.position.y - 0.7f),0);

						GameObject cGroup = Instantiate(weapon,position,Quaternion.identity);
						cGroup.transform.Rotate(0,0,0);
						EffectManager.PlaySound(SoundsLibrary.GEN_COUNTERS);
					}
					else if (weapon.gameObject.tag == "missile_nuclear") { }
					else if (weapon.gameObject.tag == "mine_nuclear" && GameManager.currentNuclears > 0)
					{
						position = new Vector3((ship.transform.position.x),ship.transform.position.y,0);
						Instantiate(weapon,position,Quaternion.identity);

						EffectManager.PlaySound(SoundsLibrary.GEN_NUCLEAR_MISSILE);
					}
					else if (weapon.gameObject.tag == "charge")
					{
						Instantiate(weapon,position,Quaternion.identity);
						EffectManager.PlaySound(SoundsLibrary.GEN_CHARGE);
					}

					// For missile_nuclear the timer is not restarted. If no cooldown is pending,
					// the else path then sets isEnabled back to true on the next frame.
					if(weapon.gameObject.tag != "missile_nuclear")
						timer=0;

					isEnabled = false;
					desireColor = disabledColor;
				}
			}
			//desabilitar el boton por un determinado tiempo 
			else 
			{
				// Cooldown: with timeDisabled 2 and a frame time of 0.5, the fourth frame reaches
				// 2. The button comes back only if nuclears remain, and then missilePos and
				// buttonMissile are shown as well.
				if(timer < timeDisabled)
				{
					timer+=Time.deltaTime;
					if(timer >= timeDisabled)
					{
						isEnabled = true;
						GetComponent<GUITexture>().color = normalColor;
						//if there are nuclear to be used
						if(GameManager.currentNuclears > 0)	
						{
							isEnabled = true;
							missilePos.gameObject.SetActive(true);
							buttonMissile.gameObject.SetActive(true);
						}
						else
							isEnabled = false;
					}
				}
				else
					isEnabled = true;
			}
		}
	}

	public bool CheckHitTexture()
	{
		// Only a press that began this frame over the texture counts as a hit, and it highlights
		// the button for 0.2 seconds.
		if(GetComponent<GUITexture>().HitTest(Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				GetComponent<GUITexture>().color = hilightedColor;
				Invoke("ResetTexture",0.2f);
				return true;	
			}
			else if(Input.GetMouseButton(0))
			{
			}
			else if(Input.GetMouseButtonUp(0))
			{
			}
		}

		return false;
	}

	public void LaunchMissile ()
	{
		//only nuclear missile, arise from anywhere, doesn't follow ship
		var pos = new Vector2(missilePos.position.x,ship.transform.position.y);
		missilePos.gameObject.SetActive(false);
		GameObject nMissile = Instantiate(weapon,pos,Quaternion.identity);
		nMissile.transform.Rotate(180,0,0);
		EffectManager.PlaySound(SoundsLibrary.GEN_NUCLEAR_MISSILE);

		// The count is decremented, then clamped at 0. Only when some remain does the timer
		// restart the cooldown; for example, 3 becomes 2 and the timer goes back to 0.
		if(( GameManager.currentNuclears -= 1) <= 0)//if there are not super missiles
			GameManager.currentNuclears = 0;
		else			timer = 0;

		isEnabled = false;
		buttonMissile.gameObject.SetActive(false);
		missilePos.gameObject.SetActive(false);
	}

	public void ResetTexture()
	{
		GetComponent<GUITexture>().color= desireColor;
	}

	public void LaunchNuclear ()
	{
		//destuye todos
		Object[] submarines=GameObject.FindSceneObjectsOfType(typeof(Submarine));
		for (int i=0;i<submarines.Length;i++)
		{
			Debug.Log("HAGO EXPLOTAR SUBMARINO");
			Submarine submarine = (Submarine)submarines[i];
			EffectManager.PlaySound(SoundsLibrary.EXPLOSION_NUCLEAR);
			submarine.ReceivingImpact(submarine.transform.position.x + 1,submarine.transform.position.y);
			submarine.ReceivingImpact(submarine.transform.position.x,submarine.transform.position.y);
			submarine.ReceivingImpact(submarine.transform.position.x - 1,submarine.transform.position.y);
			submarine.ReceivingImpact(submarine.transform.position.x + 1,submarine.transform.position.y);
			submarine.ReceivingImpact(submarine.transform.position.x,submarine.transform.position.y);
			submarine.ReceivingImpact(submarine.transform.position.x - 1,submarine.transform.position.y);
		}
	}
}
