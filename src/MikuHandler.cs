/*
 * Switches a character between idle, smile, speak and dance states. Each state sets the idle and
 * dance objects, the animator status, the audio and two lights' culling masks. Touching the
 * character makes it smile, and both smile and dance schedule Reset through Invoke. Quality can be
 * set from a string or stepped down one level at a time. Auto-detection steps it down each second
 * until the frame rate passes 30, then sends the level to the Android activity.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class MikuHandler : MonoBehaviour {

	public Animator mAnimator;
	public Animator mDanceAnim;
	public Camera mCam;
	public GameObject mIdle;
	public GameObject mDance;
	public AudioSource mAudio;
	public Light mLight;
	public Light mAssistLight;
	public FPSCounter mfps;

	// Use this for initialization
	void Start () {
		mAnimator = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		DetectTouch();
	}

	void DetectTouch(){
		var count = Input.touchCount;
		for(int i=0;i<count;i++){
			var touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began){
				var ray = mCam.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)){
					// A touch counts only when the raycast hits an object with this object's name,
					// so the match is by name and not by identity.
					if(hit.transform.name == gameObject.name){
						Smile(string.Empty);
					}
				}
			}
		}
	}

	public void Speak(string s){
		mIdle.SetActive(true);
		mDance.SetActive(false);
		mAnimator.SetInteger("STATUS", 2);
		mAudio.Stop();
		// The main light covers only layer 8, while the assist light covers layers 0 and 9.
		mLight.cullingMask = 1<<8;
		mAssistLight.cullingMask = 1|(1<<9);
	}
	public void Idle(string s){
		mIdle.SetActive(true);
		mDance.SetActive(false);
		mAnimator.SetInteger("STATUS", 0);
		mAudio.Stop();
		mLight.cullingMask = 1<<8;
		mAssistLight.cullingMask = 1|(1<<9);
	}
	public void Smile(string s){
		mIdle.SetActive(true);
		mDance.SetActive(false);
		mAnimator.SetInteger("STATUS", 1);
		// Clears a pending Reset, a dance's too, so only this half-second timer
		// returns her to idle.
		CancelInvoke("Reset");
		Invoke("Reset", 0.5f);
		mAudio.Stop();
		mLight.cullingMask = 1<<8;
		mAssistLight.cullingMask = 1|(1<<9);
	}
	public void Reset(){
		mIdle.SetActive(true);
		mDance.SetActive(false);
		Idle(string.Empty);
		mAudio.Stop();
		mLight.cullingMask = 1<<8;
		mAssistLight.cullingMask = 1|(1<<9);
	}
	public void Dance(string s){
		mDance.SetActive(true);
		mIdle.SetActive(false);
		mDanceAnim.Play("Dance", -1, 0);
		mAudio.Play();
		CancelInvoke("Reset");
		Invoke("Reset", 219);
		// During the dance the split changes: the main light covers layers 8 and 9, and the assist
		// light covers only layer 0.
		mLight.cullingMask = 1<<8|1<<9;
		mAssistLight.cullingMask = 1;
	}

	public void SetQualityLevel(string l){
		// Levels outside 0 to 5 are clamped, but a non-numeric string makes int.Parse throw.
		int level = Mathf.Clamp(int.Parse(l), 0, 5);
		QualitySettings.SetQualityLevel(level);
	}

	public void ChangeQuality(){
		int next = QualitySettings.GetQualityLevel();
		next--;
		// Adding 6 before the modulo makes level 0 wrap around to 5 instead of becoming -1.
		next=(next+6)%6;
		QualitySettings.SetQualityLevel(next);
	}

	public void AutoDetectQuality(string s){
		SetQualityLevel("5");
		// Waits one second at the highest level before the first frame-rate check.
		Invoke("fpsTest", 1.0f);
	}

	public void fpsTest(){
		// Stops at the first level faster than 30 fps, or at level 0, and sends that level to the
		// activity's setCurrentQualityLevel.
		if(mfps.m_CurrentFps > 30 || QualitySettings.GetQualityLevel() == 0){
			using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj.Call("setCurrentQualityLevel", QualitySettings.GetQualityLevel());
				}
				
			}
		}
		else{
			ChangeQuality();
			Invoke("fpsTest", 1.0f);
		}
	}
}
