/*
 * Drives an interactive peacock scene. A tap or click is raycast against colliders whose names
 * hold animation triggers separated by '|'. The chosen trigger goes to the Animator, sometimes
 * together with rain, a crack effect, a scripted fly-around or an insect throw. Public methods do
 * the same work from UI, and also slide an options panel and fade button tints. A time saved in
 * PlayerPrefs as a binary DateTime hides the peacock and disables buttons until it has passed,
 * working with UnityAdsManager. Coroutine handles are shared so a new action can stop the running
 * one and reset the peacock's transforms first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;


public class PeacockDemo : MonoBehaviour {
	
	public Animator peacockAnimator;
	public LayerMask layer;
	public Camera viewCam;
	public RainEffect rainController;
	/// <summary>
	/// isRunning is true while DoDisplayAnim slides the panel and blocks new panel or tint
	/// animations. isUp records whether the panel is raised.
	/// </summary>
	bool isRunning;
	bool isUp;

	/// <summary>
	/// Raising the panel animates its y from x to y. Lowering it calls DoDisplayAnim with the two
	/// components swapped.
	/// </summary>
	public Vector2 minMaxY = Vector3.zero;

	public PanelEnvironment envScroller;
	public PanelClothes clothScroller;

	/// <summary>
	/// Seconds the peacock stays hidden. It is also checked against the saved timestamp on the next
	/// start.
	/// </summary>
	public float totalDeadTime = 30f;

	public RectTransform parent;

	public Image buttonEnv, buttonCloth;

	public CrackHandler crackHandler;
	public Peacock peacock;

	/// <summary>
	/// Cycles 0..3 so that repeated "feather" hits rotate through feather, spread, fly and jump.
	/// </summary>
	int turnCounter;

	string[] animationTypes = new string[]
	{"feather" , "spread" , "fly" , "dance","talk", "bite"};


	List<Transform> insects;
	/// <summary>
	/// Per-insect movement coroutines are kept so DisableAllInsects can stop them early.
	/// </summary>
	List<Coroutine> insectMovers = new List<Coroutine>();
	
	public GameObject insectPrefab;

	public Button insectsButton;

	internal bool isAnimationRunning;

	public Transform targetInsectPoint , insectObject;

	bool inputActivated = true;

	/// <summary>
	/// Kept so a later tap or button can stop these coroutines mid-run.
	/// </summary>
	Coroutine peackcockAnimationCoroutine, insectsAnimationCoroutine, soundsCoroutine;

	public Transform flyAroundPointTransform , insectsParet;
	
	public Button[] allButtons;
	public GameObject leftShadow, rightShadow;

	public AnimationCurve inCurve , outCurve , throwDisplaceCurve , heightCurve , rotateAroundStartCurve , rotateAroundEndCurve , jumpCurve;

	string[] randomSounds = new string[]
	{"Squack3","Squack4","Squake9","Squake10","Squake11","Squake12"};

	

	void Start()
	{
		// Saved environment and cloth indices default to 0 and are passed to the scrollers as
		// strings.
		envScroller.currentEnv = PlayerPrefs.GetInt("DPCSE",0);
		envScroller.SetEnvironment(envScroller.currentEnv.ToString());
		
		clothScroller.currentCloth = PlayerPrefs.GetInt("DPCSC",0);
		clothScroller.SetCloth(clothScroller.currentCloth.ToString());
		
		StartCoroutine(PeackcockSounds());
		// The insect pool must exist before DisableAllInsects runs, because CheckForRayCast and
		// PerformAnimation call it.
		InitializeInsects(15);
		HandlePeacockEnable();
	}

	private float peacockDeadTimeSetAt = 0f;

	private DateTime currentDate;
	private DateTime oldDate;
	
	void OnApplicationQuit()
	{
	}



	void OnDisable(){
	}
	


	void Update()
	{
		// In the editor the mouse is read; elsewhere only the first touch is read, and only in its
		// Began phase.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			if(inputActivated && Input.GetMouseButtonDown(0))
			{
				CheckForRayCast(Input.mousePosition);
			}
		}else{
			if(inputActivated && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
			{
				CheckForRayCast(Input.touches[0].position);
			}
		}
	}
	
	/// <summary>
	/// Resumes a dead-time countdown saved in an earlier session. Example: totalDeadTime 30 and a
	/// save 12 s ago give remainingTime 18, so the peacock stays hidden and a popup timer runs;
	/// after 18 s it is re-enabled and ad management starts. A save 40 s ago starts ad management
	/// at once.
	/// </summary>
	void HandlePeacockEnable()
	{
		currentDate = DateTime.Now;
		
		if(PlayerPrefs.HasKey(Constants.PecockDeadTime))
		{
			long temp = Convert.ToInt64(PlayerPrefs.GetString(Constants.PecockDeadTime));
			
			Debug.Log(temp);
			
			// EnablePeacockNow stores "0", which decodes to DateTime.MinValue, so the difference
			// is huge and the dead time counts as over.
			DateTime oldDate = DateTime.FromBinary(temp);
			
			print("oldDate: " + oldDate);
			
			TimeSpan difference = currentDate.Subtract(oldDate);
			
			print("Difference: " + difference.TotalSeconds);
			
			float remainingTime = totalDeadTime - (float)difference.TotalSeconds;
			
			if(difference.TotalSeconds < totalDeadTime){
				DisablePeacockAndButtons();
				UnityAdsManager.instance.OpenPopUp();
				UnityAdsManager.instance.StartTime(remainingTime);
				StartCoroutine(EnablePeacockAfter(remainingTime));
				StartCoroutine(StartUntiyAdManagementAfter(remainingTime));
			}else{
				UnityAdsManager.instance.StartAdManagement();
			}
		}else{
			UnityAdsManager.instance.StartAdManagement();
		}
	}

	void ActivateFeetShadows()
	{
		leftShadow.SetActive(true);
		rightShadow.SetActive(true);
	}
	
	
	/// <summary>
	/// Pre-instantiates insects under insectsParet; they start hidden and are reused by every
	/// throw.
	/// </summary>
	void InitializeInsects(int numberOfInsects)
	{
		insects = new List<Transform>();
		for(int i = 0 ; i < numberOfInsects ; i++)
		{
			GameObject insect = Instantiate(insectPrefab);
			insect.transform.parent = insectsParet;
			insects.Add(insect.transform);
		}
		DisableAllInsects();
	}
	
	
	void CheckForRayCast(Vector3 pos)
	{
		// Taps are ignored while either option panel is open.
		if(!envScroller.gameObject.activeSelf && !clothScroller.gameObject.activeSelf)
		{
			// If the peacock is busy, a tap only cancels the action and returns to StandAlone. No
			// new trigger is set on that tap.
			if(!IsAnimationPlaying("StandAlone"))
			{
				if(peackcockAnimationCoroutine != null)
				{
					StopCoroutine(peackcockAnimationCoroutine);
					StopCoroutine(soundsCoroutine);
					ResetPeacockValues();
				}
				
				peacockAnimator.Play("StandAlone");
				crackHandler.StopCrackAnimation();
				return;
			}

			Ray ray = viewCam.ScreenPointToRay(pos);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 500, layer))
			{
					// One token is picked at random, so a collider named "talk|dance" gives each a
					// 50% chance.
					string[] spots = hit.collider.name.Split('|');
					
					string triggerToSet = spots[UnityEngine.Random.Range(0,spots.Length)];
					
					// A "feather" hit is replaced by the next entry in the rotation, ignoring the
					// random pick.
					if(triggerToSet.Equals("feather"))
					{
						string[] features = new string[]
						{
							"feather",
							"spread",
							"fly",
							"jump"
						};
						triggerToSet = features[turnCounter];
						turnCounter++;
						if(turnCounter > 3)
						{
							turnCounter = 0;
						}
					}
					// A running insect throw is cancelled and its insects hidden before the new
					// action starts.
					if(insectsAnimationCoroutine != null)
					{
						StopCoroutine(insectsAnimationCoroutine);
						DisableAllInsects();
						insectObject.gameObject.SetActive(false);
						insectsButton.enabled = true;
					}
					if(triggerToSet.Equals("feather") || triggerToSet.Equals("dance")){
						rainController.DoRainEffect();
					}

					// Besides the fly-around coroutine, "jump" still falls through to SetTrigger
					// below.
					if(triggerToSet.Equals("jump")){
						peackcockAnimationCoroutine = StartCoroutine(FlyAroundAnim(3f , inCurve , rotateAroundEndCurve));
					}

					if(triggerToSet.Equals("bite")){
						// An integer Range(0,5) gives 0..4. 3 or 4 (2 in 5) plays bite with crack
						// 0.6; 0..2 (3 in 5) plays angry with crack 0.3.
						int val = UnityEngine.Random.Range(0,5);

						if(val > 2){
							triggerToSet = "bite";
							crackHandler.PerformCrackAnimation(0.6f);
						}else{
							triggerToSet = "angry";
							crackHandler.PerformCrackAnimation(0.3f);
						}
					}

					// "feed" sets no trigger here; ThrowInsect sets it through PlayFeed once the
					// throw lands.
					if(triggerToSet.Equals("feed")){
						ThrowInsect();
					}else{
						peacockAnimator.SetTrigger(triggerToSet);
					}
			}
		}
	}
	
	bool IsAnimationPlaying(string animationState)
	{
		if(peacockAnimator.GetCurrentAnimatorStateInfo(0).IsName(animationState))
		{
			return true;
		}
		return false;
	}
	
	void TriggerSound(string trigger)
	{
		switch(trigger)
		{
		case "feed":
			AudioController.Play("Tasty");
			break;
		case "talk":
			int halloVal = UnityEngine.Random.Range(0,2);
			if(halloVal > 0){
				AudioController.Play("WassapBuddy");
			}else{
				AudioController.Play("Hello");
			}
			break;
		case "dance":
			AudioController.Play("Happy");
			break;
		case "fly":
			AudioController.Play("Flying");
			break;
		case "spread":
			AudioController.Play("LookAtMe");
			break;
		case "feather":
			AudioController.Play("LookAtMe");
			break;
		default:
			AudioController.Play("Squake");
			break;
		}
	}
	
	//Audio Event triggers

	void PlayBite(){
		peacockAnimator.SetTrigger("bite");
	}

	void PlayTalk(){
		peacockAnimator.SetTrigger("talk");
	}

	void PlayDance(){
		peacockAnimator.SetTrigger("dance");
	}

	void PlayFeed(){
		peacockAnimator.SetTrigger("feed");
	}

	void PlayFly(){
		peacockAnimator.SetTrigger("fly");
	}

	void PlaySpread(){
		peacockAnimator.SetTrigger("spread");
	}

	void PlayRoundFeather(){
		peacockAnimator.SetTrigger("feather");
	}

	void PlayAngry(){
		peacockAnimator.SetTrigger("angry");
	}

	/// <summary>
	/// Undoes FlyAroundAnim: zeroes the pivot and peacock rotation, detaches the peacock to the
	/// scene root, restores 4 feather particles and shows the shadows. Without this, a fly-around
	/// stopped early leaves the peacock parented and turned.
	/// </summary>
	void ResetPeacockValues()
	{
		Transform peacockTransform = peacockAnimator.transform;
		
		flyAroundPointTransform.eulerAngles = new Vector3(0,0,0);
		peacockTransform.parent = null;
		peacockTransform.eulerAngles = new Vector3(0,0,0);
		peacock.SetNumberOfFeatherParticles(4);

		ActivateFeetShadows();
		
	}

	/// <summary>
	/// Hides every pooled insect and stops its mover. Clearing the list stops the same handles from
	/// being stopped again on a later call.
	/// </summary>
	void DisableAllInsects()
	{
		for(int i = 0 ; i < insects.Count ; i++)
		{
			insects[i].gameObject.SetActive(false);
		}
		foreach(Coroutine mover in insectMovers)
		{
			StopCoroutine(mover);
		}
		insectMovers.Clear();
	}

	void DisablePeacockAndButtons()
	{
		peacock.gameObject.SetActive(false);
		leftShadow.SetActive(false);
		rightShadow.SetActive(false);

		// Only the Button components are disabled, so the buttons stay visible but do not react.
		for(int i = 0 ; i < allButtons.Length ; i++){
		 	allButtons[i].enabled = false;
		}
	}


	public void ActivateInput()
	{
		inputActivated = true;
	}

	public void DeActivateInput()
	{
		inputActivated = false;
	}


	/// <summary>
	/// Saves the current time as a binary DateTime string, so HandlePeacockEnable can resume the
	/// countdown after a restart. The re-enable always waits totalDeadTime.
	/// </summary>
	public void DisablePeacockForSometime(float time){

		PlayerPrefs.SetString(Constants.PecockDeadTime , System.DateTime.Now.ToBinary().ToString() );
		
		print("Saving this date to prefs: " + System.DateTime.Now);

		DisablePeacockAndButtons();
		
		StartCoroutine(EnablePeacockAfter(totalDeadTime));
	}

	/// <summary>
	/// Writing "0" makes the next start treat the dead time as over; the peacock is re-enabled on
	/// the next frame.
	/// </summary>
	public void EnablePeacockNow() {

		PlayerPrefs.SetString(Constants.PecockDeadTime,"0");
		
		StartCoroutine(EnablePeacockAfter(0f));
	}

	/// <summary>
	/// The panel is lowered only when it is raised and no slide is running. Both button tints fade
	/// to black at alpha 0.86.
	/// </summary>
	public void HideOptions(){
		envScroller.HideOptions();
		clothScroller.HideOptions();
		
		if(!isRunning && isUp){
			
			Color initCol = Color.black;
			initCol.a = 0;
			
			Color finalCol = Color.black;
			finalCol.a = 0.86f;
			
			StartCoroutine(AnimateButton(buttonEnv , initCol , finalCol , inCurve));
			StartCoroutine(AnimateButton(buttonCloth , initCol , finalCol , inCurve));
			
			StartCoroutine(DoDisplayAnim(new Vector2(minMaxY.y , minMaxY.x),outCurve));
			isUp = !isUp;
		}
	}

	public void SelectEnvironment(){

		// Pressing again while the environment list is already shown on the raised panel just
		// hides it.
		if(isUp && envScroller.gameObject.activeSelf){
			envScroller.HideOptions();
			return;
		}

		envScroller.ShowOptions();
		clothScroller.HideOptions();

		if(!isRunning){
			
			Color initCol = Color.black;
			initCol.a = 0;
			
			Color finalCol = Color.black;
			finalCol.a = 0.86f;

			// The selected button fades to alpha 0.86 with inCurve and the other to 0.5 with
			// outCurve.
			StartCoroutine(AnimateButton(buttonEnv , initCol , finalCol , inCurve));

			initCol.a = 0;
			finalCol.a = 0.5f;
			StartCoroutine(AnimateButton(buttonCloth , initCol , finalCol , outCurve));
		}
	}

	public void SelectClothes(){

		// Same toggle as SelectEnvironment, with the cloth and environment roles swapped.
		if(isUp && clothScroller.gameObject.activeSelf){
			clothScroller.HideOptions();
			return;
		}

		envScroller.HideOptions();
		clothScroller.ShowOptions();

		if(!isRunning){
			
			Color initCol = Color.black;
			initCol.a = 0;
			
			Color finalCol = Color.black;
			finalCol.a = 0.86f;

			StartCoroutine(AnimateButton(buttonCloth , initCol , finalCol , inCurve));

			initCol.a = 0;
			finalCol.a = 0.5f;
			StartCoroutine(AnimateButton(buttonEnv , initCol , finalCol , outCurve));
		}
	}

	public void AnimatePanelInOut(){

		// Raises the panel only if it is down and not already sliding, and flips isUp at once so
		// repeated calls do nothing.
		if(!isRunning && !isUp){
			StartCoroutine(DoDisplayAnim(minMaxY,inCurve));
			isUp = !isUp;
		}
	}

	/// <summary>
	/// Cancels a busy action like CheckForRayCast but goes on to throw. The insects button stays
	/// disabled until ThrowInsectsAnimation re-enables it or another action cancels the throw.
	/// </summary>
	public void ThrowInsect()
	{
		if(!IsAnimationPlaying("StandAlone"))
		{
			if(peackcockAnimationCoroutine != null)
			{
				StopCoroutine(peackcockAnimationCoroutine);
				StopCoroutine(soundsCoroutine);
				ResetPeacockValues();
			}
			
			peacockAnimator.Play("StandAlone");
			crackHandler.StopCrackAnimation();	
		}

		insectsButton.enabled = false;
		insectsAnimationCoroutine = StartCoroutine(ThrowInsectsAnimation());
	}

	/// <summary>
	/// Unlike a tap, this starts the requested action even after cancelling a busy one. "spread" is
	/// remapped to "feather", so it also brings rain; "feed" is not special-cased here.
	/// </summary>
	public void PerformAnimation(string animationName)
	{
		if(!IsAnimationPlaying("StandAlone"))
		{
			if(peackcockAnimationCoroutine != null)
			{
				StopCoroutine(peackcockAnimationCoroutine);
				StopCoroutine(soundsCoroutine);
				ResetPeacockValues();
			}
			
			peacockAnimator.Play("StandAlone");
			crackHandler.StopCrackAnimation();	
		}

		if(insectsAnimationCoroutine != null)
		{
			StopCoroutine(insectsAnimationCoroutine);
			DisableAllInsects();
			insectObject.gameObject.SetActive(false);
			insectsButton.enabled = true;
		}

		string triggerToSet = animationName;

		if(triggerToSet.Equals("spread")){
			triggerToSet = "feather";
		}

		if(triggerToSet.Equals("feather") || triggerToSet.Equals("dance")){
			rainController.DoRainEffect();
		}
		
		if(triggerToSet.Equals("jump")){
			peackcockAnimationCoroutine = StartCoroutine(FlyAroundAnim(3f , inCurve , rotateAroundEndCurve));
		}
		
		if(triggerToSet.Equals("bite")){
			int val = UnityEngine.Random.Range(0,5);
			
			if(val > 2){
				triggerToSet = "bite";
				crackHandler.PerformCrackAnimation(0.6f);
			}else{
				triggerToSet = "angry";
				crackHandler.PerformCrackAnimation(0.3f);
			}
		}

		peacockAnimator.SetTrigger(triggerToSet);
	}

	IEnumerator AnimateInsectThrow()
	{
		float rate = 2/3f;
		float i = 0.0f;

		Vector3 initPos = viewCam.transform.position + Vector3.left * 0.2f;
		Vector3 targetPos = targetInsectPoint.position;

		float initHeight = initPos.y;

		insectObject.gameObject.SetActive(true);

		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			initPos.y = Mathf.Lerp(0,initHeight , heightCurve.Evaluate(i));
			insectObject.position = Vector3.Lerp(initPos , targetPos , throwDisplaceCurve.Evaluate(i));
			yield return 0;
		}

		PlayFeed();

		yield return new WaitForSeconds(1.25f);

		insectObject.gameObject.SetActive(false);
	}

	/// <summary>
	/// rate 2/3 gives a 1.5 s flight for the thrown object. Each insect flies on its own 1 to 1.5 s
	/// path. After landing comes the feed trigger, 1.25 s later the object hides, and 2 s after
	/// that the insects are cleaned up, about 4.75 s in all.
	/// </summary>
	IEnumerator ThrowInsectsAnimation()
	{
		float rate = 2/3f;
		float i = 0.0f;

		Vector3 initPos = viewCam.transform.position + Vector3.left * 0.2f;
		Vector3 targetPos = targetInsectPoint.position;

		float initHeight = initPos.y;

		insectObject.gameObject.SetActive(true);

		for(int j = 0 ; j < insects.Count ; j++)
		{
			// Offset x lies in [-1,1], y in [-1,-0.2] and z in [-1,-0.1], then is scaled by
			// 0.5..3. Insects land scattered below the target point and on its negative-z side.
			Vector3 randomPosition = new Vector3(UnityEngine.Random.Range(-1f, 1f) , UnityEngine.Random.Range(-1f , -0.2f) , UnityEngine.Random.Range(-1f , -0.1f))*UnityEngine.Random.Range(.5f , 3f);
			insects[j].gameObject.SetActive(true);			
			insectMovers.Add(StartCoroutine(AnimateInsect(insects[j] ,  initPos  , targetPos + randomPosition , UnityEngine.Random.Range(1f, 1.5f))));
		}

		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			// Height follows heightCurve from 0 up to the camera height, while throwDisplaceCurve
			// controls progress toward the target.
			initPos.y = Mathf.Lerp(0,initHeight , heightCurve.Evaluate(i));
			insectObject.position = Vector3.Lerp(initPos , targetPos , throwDisplaceCurve.Evaluate(i));
			yield return 0;
		}

		PlayFeed();

		yield return new WaitForSeconds(1.25f);

		insectObject.gameObject.SetActive(false);

		yield return new WaitForSeconds(2f);

		DisableAllInsects();

		insectsButton.enabled = true;
	}

	/// <summary>
	/// An integer Range(0,5) adds 0..4 units to the arc height, so insects fly at different
	/// heights. i can pass 1 on the last frame, so the curves are evaluated slightly past their
	/// end.
	/// </summary>
	IEnumerator AnimateInsect(Transform insect , Vector3 fromPosition , Vector3 toPosition , float time)
	{
		float i = 0;
		float rate = 1/time;
		float initHeight = fromPosition.y + UnityEngine.Random.Range(0 , 5);

		while(i < 1){
			i += rate * Time.deltaTime;
			fromPosition.y = Mathf.Lerp(0,initHeight , heightCurve.Evaluate(i));
			insect.position = Vector3.Lerp(fromPosition , toPosition , throwDisplaceCurve.Evaluate(i));
			yield return 0;
		}
	}

	IEnumerator AnimateButton(Image targetElement , Color from , Color to , AnimationCurve curve){
		// 100/35 per second takes about 0.35 s to reach i = 1.
		float rate = 100/35f;
		float i = 0;

		while(i < 1){

			i += rate * Time.deltaTime;
			targetElement.color = Color.Lerp(from , to , curve.Evaluate(i));
			yield return 0;
		}
	}

	/// <summary>
	/// Keeps the anchored x and z and animates only y from targetPos.x to targetPos.y. isRunning
	/// blocks other panel animations for the duration.
	/// </summary>
	IEnumerator DoDisplayAnim(Vector2 targetPos , AnimationCurve curve)
	{
		isRunning = true;
		float rate = 100/35f;
		float i = 0;

		Vector3 from = parent.anchoredPosition3D;
		from.y = targetPos.x;

		Vector3 to = parent.anchoredPosition3D;
		to.y = targetPos.y;


		while(i < 1)
		{
			i += rate * Time.deltaTime;
			parent.anchoredPosition3D = Vector3.Lerp(from , to , curve.Evaluate(i));
			yield return 0;
		}

		isRunning = false;
	}

	/// <summary>
	/// Parents the peacock to the pivot and, after a 0.6 s delay, spins the pivot 0→360° over time
	/// seconds. Local yaw follows jumpCurve toward 90°. Past i 0.7 it is overwritten to return
	/// toward 0° with endCurve. Feet shadows are hidden after 15% and shown again after 70%. At the
	/// end it sets "idle" and resets the transforms.
	/// </summary>
	IEnumerator FlyAroundAnim(float time , AnimationCurve curve ,AnimationCurve endCurve)
	{
		float i = 0;
		float rate = 1/time;
		Transform peacockTransform = peacockAnimator.transform;

		peacockTransform.parent = flyAroundPointTransform;
		peacock.SetNumberOfFeatherParticles(1);
		// The handle is stored so cancelling the fly-around also stops these scheduled squawks.
		soundsCoroutine = StartCoroutine(PeacockSoundsOnFlyAroundAnim());

		yield return new WaitForSeconds(0.6f);

		SoundTrigger.instance.PlayAudioClip("Wing Flaps");

		while(i < 1){
			i += rate * Time.deltaTime;
			flyAroundPointTransform.eulerAngles = new Vector3(0 , Mathf.Lerp(0,360,curve.Evaluate(i)), 0);
			peacockTransform.localEulerAngles = new Vector3(0 , Mathf.LerpAngle(0,90,jumpCurve.Evaluate(i)),0);
			if(i > 0.15f)
			{
				leftShadow.SetActive(false);
				rightShadow.SetActive(false);
			}

			if(i > 0.7f){
				peacockTransform.localEulerAngles = new Vector3(0 , Mathf.LerpAngle(90,0,endCurve.Evaluate(i)),0);
				ActivateFeetShadows();
			}

			yield return 0;
		}

		peacockAnimator.SetTrigger("idle");
		ResetPeacockValues();
	}

	/// <summary>
	/// Squawks at 0.5, 1.25, 2.0, 2.75 and 3.5 s after starting, with a feather blast on the first.
	/// </summary>
	IEnumerator PeacockSoundsOnFlyAroundAnim()
	{
		yield return new WaitForSeconds(.5f);
		SoundTrigger.instance.PlayAudioClip("Squake10");
		
		peacock.PlayFeatherBlastParticles();
		
		yield return new WaitForSeconds(.75f);
		SoundTrigger.instance.PlayAudioClip("Squake10");
		
		yield return new WaitForSeconds(.75f);
		SoundTrigger.instance.PlayAudioClip("Squake10");
		
		yield return new WaitForSeconds(.75f);
		SoundTrigger.instance.PlayAudioClip("Squake10");
		
		yield return new WaitForSeconds(.75f);
		SoundTrigger.instance.PlayAudioClip("Squake10");
	}

	IEnumerator PeackcockSounds()
	{
		while(true)
		{
			// Integer Range(2,5) waits 2, 3 or 4 s. A sound plays only while the peacock is idle
			// in StandAlone.
			yield return new WaitForSeconds(UnityEngine.Random.Range(2 , 5));

			if(IsAnimationPlaying("StandAlone"))
			{
				AudioController.Play(randomSounds[UnityEngine.Random.Range(0, randomSounds.Length)]);
			}
			yield return 0;
		}
	}
	
	/// <summary>
	/// Reverses DisablePeacockAndButtons and closes the ad popup. It is called with 0 for an
	/// immediate re-enable.
	/// </summary>
	IEnumerator EnablePeacockAfter(float time)
	{
		yield return new WaitForSeconds(time);
		peacock.gameObject.SetActive(true);
		leftShadow.SetActive(true);
		rightShadow.SetActive(true);

		for(int i = 0 ; i < allButtons.Length ; i++){
		 	allButtons[i].enabled = true;
		}

		UnityAdsManager.instance.ClosePopUp();
	}
	
	IEnumerator StartUntiyAdManagementAfter(float time)
	{
		yield return new WaitForSeconds(time);
		
		UnityAdsManager.instance.StartAdManagement();
	}

}
