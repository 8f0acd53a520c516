/*
 * Shows a looping loading indicator in the chat list: a label with the player's name and the start
 * of the pending message, and three dot sprites that fade through a DOTween sequence. Show fills
 * the label, makes sure the sequence exists, moves the root under the given parent and activates
 * it. Hide moves the root to another parent and deactivates it. The sequence is built once, in
 * Awake or the first Show, and then loops forever, so later Show calls reuse it.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Random=System.Random;

public class cChatLoading : MonoBehaviour {
	
	public UISprite[] dots;
	public UISprite vipTier;
	public UILabel messageLabel;
	private int messageLength;
	public Transform root;
	private GameObject rootObject;
	
	/// <summary>
	/// Null only until CreateAnimation first runs; after that the same looping sequence is kept.
	/// </summary>
	private Sequence loadingAnimation;
	private float fadeTime = 1f;
	private float seqDelay = 0.4f;
	
	public cChatLoading() {
		
	}

	void Awake() {
		CreateAnimation();
	}
	
	void Enable() {
		NGUITools.SetActive(RootObject, true);
	}
	
	void Disable() {
		NGUITools.SetActive(RootObject, false);
	}
	
	/// <summary>
	/// Scale and position are reset after the parent change, so the root sits at the new parent's
	/// origin at unit scale whatever transform it had before.
	/// </summary>
	private void ReparentTo(Transform toParent) {
		root.parent = toParent;
		root.localScale = Vector3.one;
		root.localPosition = Vector3.zero;
	}
	
	public void Show(Transform parent, string message = null) {
		SetMessageLabel(message);
		CreateAnimation();
		ReparentTo(parent);
		Enable();
	}
	
	public void Hide(Transform parent) {
		ReparentTo(parent);
		Disable();
	}
	
	void SetMessageLabel(string message = null) {
		if (message == null) {
			message = string.Empty;
		}
		// Keeps at most the first 10 characters: a 25-character message is cut to its first 10,
		// and a 4-character one stays whole.
		message = message.Substring(0, message.Length > 10 ? 10 : message.Length);
		message = Singleton<cData>.Instance.PlayerData.PlayerName + ":" + message;
		this.messageLabel.text = message;
	}
	
	private void CreateAnimation() {
		// Because of this null check, calls from Awake and Show after the first do nothing.
		if (loadingAnimation == null) {
			loadingAnimation = DOTween.Sequence();
			// With fadeTime 1 and seqDelay 0.4 this first tween lasts 1.8 s. The joined tweens
			// start with it, and the second and third dots start after a 0.4 s delay.
			loadingAnimation.Append(DOTween.ToAlpha (()=> this.messageLabel.color, x => this.messageLabel.color = x, 0.5f, fadeTime+seqDelay*2f));
			loadingAnimation.Join(DOTween.ToAlpha (()=> this.dots[0].color, x => this.dots[0].color = x, 0f, fadeTime));
			loadingAnimation.Join(DOTween.ToAlpha (()=> this.dots[1].color, x => this.dots[1].color = x, 0f, fadeTime).SetDelay(seqDelay));
			loadingAnimation.Join(DOTween.ToAlpha (()=> this.dots[2].color, x => this.dots[2].color = x, 0f, fadeTime).SetDelay(seqDelay));
			loadingAnimation.Join(DOTween.ToAlpha (()=> this.messageLabel.color, x => this.messageLabel.color = x, 1f, fadeTime));
			loadingAnimation.Play();

			// A loop count of -1 repeats the sequence without end.
			loadingAnimation.SetLoops(-1);
		}
	}
	
	GameObject RootObject {
		get {
			if (rootObject == null) {
				rootObject = root.gameObject;
			}
			return rootObject;
		}
	}
	
	
}
