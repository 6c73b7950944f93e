/*
 * Drives one animation timeline for the gem machine by jumping to fixed per-level time points and
 * playing matching sounds. The AnimOn* handlers react to segment ends, pick show-gem or idle from
 * GemMachine.IsGemAvailable, and raise the public events. Background music is swapped in at
 * animation start and restored when GemMachine.onComplete fires.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GemMachineAnimationManager : MonoBehaviour {
	/// <summary>
	/// Seek times per level, indexed by level - 1; MoveTo reads the fractional part as sixtieths,
	/// not as a decimal fraction.
	/// </summary>
	private static float[] timeOfIdle = { 10.10f, 17.5f, 32.10f };
	private static float[] timeOfLevelUp = { 12.37f, 25.51f };
	private static float[] timeOfShowGem = { 4.40f, 20.17f, 34.37f };
	private static float[] timeOfGemIdle = { 6.20f, 22.31f, 36.51f };
	private static float[] timeOfGemClaim = { 7.08f, 23.15f, 37.35f };

	private int level = 1;
	public int Level { get { return level; } set { level = value; } }

	private Animator anim;
	private GemMachine machine;
	
	public tk2dTextMesh machineLevelUp;
	public tk2dTextMesh machineLevelDown;
	
	public event Action OnLevelUpEnd;
	public event Action OnGemCollectEnd;
	public event Action OnRollInEnd;
	public event Action OnShowGemEnd;
	
	private bool skipTutorial;
	public bool SkipTutorial{
		get{return skipTutorial;}
		set{skipTutorial = value;}
	}
	
	public AudioClip bgMusic;
	public AudioClip rollIn;
	public AudioClip upgrade;
	public AudioClip machineIdle;
	public AudioClip transition;
	public AudioClip gemClaim;
	public AudioClip gemShow;
	[Header("Audio")]
	[Space(10)]
	public AudioClip bubbleIdle;
	
	SoundPoolItem bubbleSound;
	SoundPoolItem currentActionSound;
	
	AudioClip previousBackgroundMusic;
	
	void Awake(){
		anim = GetComponent<Animator>();
		machine = GetComponent<GemMachine>();
		// Static event: the subscription outlives this component unless it is removed in OnDestroy
		// or HandleCloseScene.
		GemMachine.onComplete += HandleCloseScene;
	}
	
	void OnDestroy(){
		GemMachine.onComplete -= HandleCloseScene;
	}
	
	IEnumerator InitiateSounds(){
		// Captures the music that was playing before the switch so HandleCloseScene can restore
		// it.
		previousBackgroundMusic = FindObjectOfType<MusicManager>().MusicClip;
		Singleton<GameManager>.Instance.PlayBackgroundMusic(bgMusic);
		Singleton<GameManager>.Instance.PlayFx(transition);
		
		// The null check keeps a repeated start from stacking a second looping bubble sound.
		if(bubbleSound == null)
			bubbleSound = Singleton<GameManager>.Instance.PlaySoundFromPool(bubbleIdle, true);
			
		yield return null;
	}
	
	void HandleCloseScene(){
		// Removes itself on the first call; the second removal in OnDestroy then has no effect.
		GemMachine.onComplete -= HandleCloseScene;
		
		Singleton<GameManager>.Instance.PlayBackgroundMusic(previousBackgroundMusic);
		if(bubbleSound != null) bubbleSound.HandleFxStateChange(false);
		if(currentActionSound != null) currentActionSound.HandleFxStateChange(false);
	}
	
	void SwapSounds(AudioClip clip, bool loop){
		if(currentActionSound != null){
			// A clip that is already playing is left alone, so a looping sound is not restarted;
			// clips are compared by name.
			if(currentActionSound.ItemAudioSource.clip.name == clip.name)
				return;
			currentActionSound.gameObject.SetActive(false);
		}
		
		currentActionSound = Singleton<GameManager>.Instance.PlaySoundFromPool(clip, loop);		
	}
	
	void Start () {
		machineLevelUp.text = "Level " + Level;
		machineLevelDown.text = "Level " + Level;
	}
	
	void MoveTo(float time){
		double d = time - Math.Truncate(time);
		double n = time - d;
		// Example: 10.10 gives d = 0.10, so time = 10 + 0.10 / 60 * 100 ≈ 10.167 seconds.
		time = (float)(n + d/60.0 * 100 );
		// Dividing by the current state's length turns seconds into the normalized offset
		// CrossFade takes; the 0.01 transition makes the jump almost instant.
		anim.CrossFade (0, 0.01f, -1, time / anim.GetCurrentAnimatorStateInfo (0).length);
	}
	
	float currentTime(){
		return (anim.GetCurrentAnimatorStateInfo (0).normalizedTime * anim.GetCurrentAnimatorStateInfo (0).length);
	}
	
	public void StartLevelUp(){
		SwapSounds(upgrade, false);
		// Level must be at least 1, since every seek indexes level - 1.
		MoveTo (timeOfLevelUp [level-1]);
	}
	
	public void StartShowGem(){
	}
	
	public void StartClaimGem(){
		SwapSounds(gemClaim, false);
		MoveTo (timeOfGemClaim [level-1]);
	}

	void AnimOnAnimationStart(){
		AnimOnChangeLevelUpText ();
		
		StartCoroutine(InitiateSounds());
		
		// When the tutorial is skipped, the roll-in is bypassed and playback goes straight to
		// show-gem or idle.
		if(skipTutorial){
			if(machine.IsGemAvailable){
				MoveTo (timeOfShowGem [level-1]);
				SwapSounds(gemShow, false);
			}
			else{
				SwapSounds(machineIdle, true);
				MoveTo (timeOfIdle [level-1]);
			}
		}
		else {	
			SwapSounds(rollIn, false);
		}
	}
	
	void AnimOnRollInEnd(){
		if(machine.IsGemAvailable){
			MoveTo (timeOfShowGem [level-1]);
			SwapSounds(gemShow, false);
		}
		else{
			MoveTo (timeOfIdle [level-1]);
			SwapSounds(machineIdle, true);
		}
		
		if(OnRollInEnd != null)
			OnRollInEnd();
	}
	
	void AnimOnIdleEnd(){
		if(machine.IsGemAvailable){
			MoveTo (timeOfShowGem [level-1]);
			SwapSounds(gemShow, false);
		}
		else{
			// No sound swap here, because the looping idle sound keeps playing while idle repeats.
			MoveTo (timeOfIdle [level-1]);
		}
	}
	
	void AnimOnLevelUpEnd(){
		if(OnLevelUpEnd != null)
			OnLevelUpEnd();
		
		if(machine.IsGemAvailable){
			MoveTo(timeOfShowGem[level - 1]);
			SwapSounds(gemShow, false);
		}
		else{
			SwapSounds(machineIdle, true);
			MoveTo (timeOfIdle [level-1]);
		}
	}
	
	void AnimOnGemShowEnd(){
		if(OnShowGemEnd != null)
			OnShowGemEnd();
		
		MoveTo (timeOfGemIdle [level-1]);
	}
	
	void AnimOnGemIdleEnd(){
		// Jumping back to the start of gem idle makes that segment loop until a claim starts.
		MoveTo (timeOfGemIdle [level-1]);
	}
	
	void AnimOnGemCollectEnd(){
		SwapSounds(machineIdle, true);
		MoveTo (timeOfIdle [level-1]);
		if(OnGemCollectEnd != null)
			OnGemCollectEnd();
	}
	
	void AnimOnChangeLevelUpText(){
		// Takes the level from GemMachine so the labels and later seek indices match it.
		Level = GemMachine.MachineLevel;
		machineLevelUp.text = "Level " + Level;
		machineLevelDown.text = "Level " + Level;
	}
}
