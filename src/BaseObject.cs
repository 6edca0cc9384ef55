/*
 * Base behaviour for placeable pieces: pressing, dragging while the game is not started, and
 * marking overlapping placements as forbidden through the shared FeedbackControl. Start looks up
 * the cameras and FeedbackControl by object name, may create an AudioSource, and caches sprite
 * renderers, so it has to run before dragging or tinting. Activate records the pose, makes the
 * body dynamic and the collider solid. Deactivate puts that pose back and turns the collider into
 * a trigger again, which is what lets the OnTrigger callbacks detect overlaps. Outside editor
 * mode, hint objects skip both Activate and Deactivate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class BaseObject : MonoBehaviour
{ 
	public delegate void OnMechanicActivateDelegate();
	private const float defaultDPI = 72f; // pixels per inch
	private const float dpcmFactor = 2.54f; // centimeters per inch

	/// <summary>
	/// An empty ID is replaced by a new GUID in Start.
	/// </summary>
	public string ObjectID;
	public bool IsRemovable = true;
	public OnMechanicActivateDelegate OnMechanicActivate;
	public bool IsStatic;
	public bool IsDraggable;
	public bool IsRotatable;
	public bool IsConnectable;
	public bool IsTurnable;
	public FeedbackControl FeedbackCntrol;
	public AudioClip ObjectSound;
	public AudioMixerGroup ObjectSoundMixerGroup;
	public bool SoundEffectEnabled = true;
	public float SoundEffectVolume = 1;
	/// <summary>
	/// Created only in Start, so it stays null when the clip or mixer group is missing, or for a
	/// hint object outside editor mode.
	/// </summary>
	protected AudioSource ObjectSoundAudioSource;
	/// <summary>
	/// Written by Activate and restored by Deactivate; a Deactivate before any Activate moves the
	/// object to its parent's origin with zero rotation.
	/// </summary>
	protected Vector3 startPosition;
	protected Vector3 startRotation;
	protected bool isActive;

	private Camera _gameCamera;
	private Camera _uiCamera;
	private Vector3 _dragOffsetPosition;
	private Vector3 prevMousePos = Vector3.zero;
	private bool _isPressed = false;
	public bool ForbiddenPosition = false;
	private Vector3 _startDragPosition;
	private bool _isTweening = false;
	public bool isHintObject = false;
	/// <summary>
	/// Time.fixedTime of the last accepted press; LateUpdate starts dragging only once more than
	/// 0.1 s has passed since then.
	/// </summary>
	private float _pressStartTime = 0;
	private List<SpriteRenderer> _renderers;

	public ToolBoxItem ToolBoxItem { get; set; }
	public bool IsMechanicActivated { get; protected set; }
	public bool IsDragging { get; set; }	

	public virtual void Start() {
		if (string.IsNullOrEmpty (ObjectID)) {
			ObjectID = System.Guid.NewGuid ().ToString ();
		}
		_gameCamera = GameObject.Find ("GameCamera").GetComponent<Camera> ();
		_uiCamera = GameObject.Find ("UICamera").GetComponent<Camera> ();
		FeedbackCntrol = GameObject.Find ("FeedbackControl").GetComponent<FeedbackControl> ();
		if (ObjectSound && ObjectSoundMixerGroup) {
			if (!isHintObject || GameManager.IsEditorMode) {
				ObjectSoundAudioSource = gameObject.AddComponent<AudioSource> ();
				ObjectSoundAudioSource.clip = ObjectSound;
				ObjectSoundAudioSource.outputAudioMixerGroup = ObjectSoundMixerGroup;
				ObjectSoundAudioSource.playOnAwake = false;
				ObjectSoundAudioSource.enabled = SoundEffectEnabled;
				ObjectSoundAudioSource.volume = SoundEffectVolume;
			}
		}
		// In the editor a hint is tinted green; in play it becomes invisible and inert.
		if (isHintObject) {
			if (GameManager.IsEditorMode)
				SetSpriteColor (Color.green);
			else
				SetObjectAsHint ();
		}
		// Renderers are cached first because SetOutline iterates over them.
		LoadRenderers ();
		SetOutline ();
    }

	public void PlaceOnTop()
	{
		var sprites = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer curSprite in sprites)
		{
			// Each call adds 4, so repeated presses keep raising the order: 0, then 4, then 8.
			curSprite.sortingOrder += 4;
		}
	}
	
	public virtual Vector3 GetRotation()
	{
		return transform.eulerAngles;
	}

	public virtual void SetRotation(Vector3 rotation)
	{
		transform.eulerAngles = rotation;
	}

	public virtual void Activate() {
		if (isHintObject && !GameManager.IsEditorMode)
			return;
		
		isActive = true;
		startPosition = transform.localPosition;
		startRotation = transform.eulerAngles;
		// Static objects keep whatever body type they already have.
		if (!IsStatic && GetComponent<Rigidbody2D>()) {
			GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
		}
		// A solid collider while running; Deactivate makes it a trigger again.
		if (GetComponent<Collider2D> ()) {
			GetComponent<Collider2D>().isTrigger = false;
		}
	}

	public virtual void Deactivate()
	{
		if (isHintObject && !GameManager.IsEditorMode)
			return;
		
		isActive = false;
		if (ObjectSoundAudioSource != null)
		{
			ObjectSoundAudioSource.Stop();
		}
		transform.localPosition = startPosition;
		transform.eulerAngles = startRotation;
		if (!IsStatic && GetComponent<Rigidbody2D>()) {
			GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Kinematic;
		}
		if (GetComponent<Collider2D> ()) {
			GetComponent<Collider2D>().isTrigger = true;
		}
	}

	public void SetFeedbackControlPosition() {
		// Looked up here as well, because this can be called before Start has assigned it.
		if (FeedbackCntrol == null) {
			FeedbackCntrol = GameObject.Find ("FeedbackControl").GetComponent<FeedbackControl> ();
		}
		// Re-registers only when a different object is currently active.
		if (FeedbackCntrol.ActiveObject != GetComponent<BaseObject> ()) {
			FeedbackCntrol.SetActiveGameObject (GetComponent<BaseObject> ());
		}
	}

	private void LoadRenderers() 
	{
		_renderers = new List<SpriteRenderer> ();
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		if (renderer != null) {
			_renderers.Add (renderer);
		}
		SpriteRenderer[] renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
		_renderers.AddRange (renderers);
	}

	private void SetOutline() {
		Material material = Resources.Load ("Materials/SpriteOutline", typeof(Material)) as Material;
		if (IsDraggable && !GameManager.IsEditorMode) {
			foreach (SpriteRenderer renderer in _renderers) {
				// Skips every child whose name starts with SHADOW, whereas SetSpriteColor skips
				// only a name that is exactly SHADOW.
				if (!renderer.gameObject.name.StartsWith("SHADOW")){
					renderer.material = material;
				}
			}
		} 
	}

	public virtual void SetSpriteColor(Color color) {
		// Loaded on demand, because tinting can happen before Start.
		if (_renderers == null)
			LoadRenderers ();
		foreach (SpriteRenderer renderer in _renderers) {
			if (renderer != null && renderer.gameObject.name != "SHADOW") {
				renderer.color = color;
			}
		}
	}
	public IEnumerator SetSpriteAnimColor() {
		// Fades white alpha from 0 to 255 in steps of 5, which is 52 steps of at least one frame
		// each.
		for (int i = 0; i <= 255; i += 5) {
			Color color = new Color32 (255, 255, 255, (byte)i);
			SetSpriteColor (color);
			yield return new WaitForSeconds(0.005f);
		}
	}
	public IEnumerator SetAnimForbidden(int repeats) {
		for (int j = 0; j < repeats; j++) {
			// Each repeat pulses red alpha up through 100, 110 … 250 and back down through 255,
			// 245 … 105, stopping at once if the forbidden flag clears.
			for (int i = 100; i <= 255; i += 10) {
				if (!ForbiddenPosition)
					yield break;
				Color color = new Color32 (255, 0, 0, (byte)i);
				SetSpriteColor (color);
				yield return new WaitForSeconds (0.0001f);
			}
			yield return new WaitForSeconds (0.1f);
			for (int i = 255; i >= 100; i -= 10) {
				if (!ForbiddenPosition)
					yield break;
				Color color = new Color32 (255, 0, 0, (byte)i);
				SetSpriteColor (color);
				yield return new WaitForSeconds (0.0001f);
			}
		}
		// Re-applies the forbidden state at the end, so FeedbackControl is told again.
		if (ForbiddenPosition)
			SetForbiddenPosition (true);
	}

	public void Press(bool isPressed, bool interactImmediatly) {
		// OnPress may ignore the press, but placing on top still happens afterwards.
		this.OnPress (isPressed);
		if (interactImmediatly) {
			// The press counts as long past, so dragging skips the 0.1 s delay.
			_pressStartTime = float.NegativeInfinity;
		}
		if (isPressed) {
			this.PlaceOnTop ();
		}
	}

	public void OnPress(bool isPressed) {
		// While another active object sits in a forbidden spot, pressing this one does nothing, so
		// that spot has to be resolved first.
		if (FeedbackCntrol != null && FeedbackCntrol.ActiveObject != null && FeedbackCntrol.ActiveObject != this && FeedbackCntrol.IsForbiddenPosition && isPressed)
			return;
		
		if (isPressed) {
			_pressStartTime = Time.fixedTime;
		} 

		_isPressed = isPressed;
		// Before the game starts, pressing a draggable object begins a drag; once the game runs,
		// pressing any object hides the feedback and stops the game.
		if (IsDraggable && !GameManager.IsGameStarted)
		{
			if (isPressed) {
				_startDragPosition = transform.localPosition;
				// Keeps the grab point under the pointer: with the object at x 2 and the pointer
				// at x 1.5, the offset is 0.5.
				_dragOffsetPosition = transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
				SetFeedbackControlPosition ();
			} 
		} 
		else if (isPressed) 
		{
			if (FeedbackCntrol != null) {
				FeedbackCntrol.Disable ();
			}
			if (GameManager.IsGameStarted)
			{
				GameManager.Instance.StopGame();
			}
		}
	}
	
	public virtual void OnTriggerEnter2D(Collider2D coll) {
		// Only counts while inactive, against another BaseObject, and when this object is the one
		// FeedbackControl is tracking.
		if (!isActive && coll.gameObject.GetComponent<BaseObject> () != null && FeedbackCntrol != null && FeedbackCntrol.ActiveObject == this) {
			SetForbiddenPosition(true);
		}
	}

	void OnTriggerExit2D(Collider2D coll) {
		if (!isActive && coll.gameObject.GetComponent<BaseObject> () != null && FeedbackCntrol != null && FeedbackCntrol.ActiveObject == this) {
			SetForbiddenPosition(false);
		}
	}

	void OnTriggerStay2D(Collider2D coll) {
		if (!isActive && coll.gameObject.GetComponent<BaseObject> () != null && FeedbackCntrol.ActiveObject == this) {
			SetForbiddenPosition(true);
		}
	}

	protected void SetForbiddenPosition(bool forbiddenPosition) {
		// In editor mode placements are never marked forbidden.
		if (!GameManager.IsEditorMode)
		{
			ForbiddenPosition = forbiddenPosition;
			FeedbackCntrol.ForbiddenPosition (forbiddenPosition);
		}
	}

	public virtual void Turn() {
		// Toggles y between 0 and 180 using a 10° threshold: y at 180 turns to 0, and y at 0 turns
		// to 180.
		int angle = 180;
		if (transform.eulerAngles.y > 10) {
			angle = 0;
		}
		TweenRotation.Begin (gameObject, 0.2f, Quaternion.Euler(transform.eulerAngles.x, angle, transform.eulerAngles.z));
	}

	public virtual void Update() {
		
	}

	void LateUpdate(){
		// Two or more touches suspend the drag.
		if (_isPressed && !isActive && IsDraggable && Input.touchCount < 2 && Time.fixedTime - _pressStartTime > 0.1f) {
			Vector2 mouseVector = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector2 move = Camera.main.ScreenToWorldPoint (mouseVector)
				+ _dragOffsetPosition;
			// The factor deltaTime*50 is about 0.83 at 60 fps; Lerp clamps it to 1, so at 50 fps
			// or less the object snaps straight to the pointer.
			transform.position = Vector3.Lerp (transform.position, new Vector3 (move.x, move.y, transform.position.z), Time.deltaTime * 50);

			// Pushes the collider back inside ScreenBounds: with a right edge of 10 and a
			// half-width of 1, x becomes 9.
			Bounds b = FeedbackCntrol.ScreenBounds.bounds;
			if (b.max.x < GetComponent<Collider2D>().bounds.max.x) {
				transform.position = new Vector3(b.max.x - GetComponent<Collider2D>().bounds.extents.x, transform.position.y, transform.position.z);
			}
			if (b.min.x > GetComponent<Collider2D>().bounds.min.x) {
				transform.position = new Vector3(b.min.x + GetComponent<Collider2D>().bounds.extents.x, transform.position.y, transform.position.z);
			}
			if (b.max.y < GetComponent<Collider2D>().bounds.max.y) {
				transform.position = new Vector3(transform.position.x, b.max.y - GetComponent<Collider2D>().bounds.extents.y, transform.position.z);
			}
			if (b.min.y > GetComponent<Collider2D>().bounds.min.y) {
				transform.position = new Vector3(transform.position.x, b.min.y + GetComponent<Collider2D>().bounds.extents.y, transform.position.z);
			}                              
		}
		prevMousePos = Input.mousePosition;
	}

	public void SetObjectAsHint()
	{
		// Makes a hint inert and invisible: bodies turn kinematic, colliders and shadows are
		// disabled, and sprites become fully transparent.
		DisableChildrenRigibody ();
		DisableChildrenCollider ();
		DisableChildrenShadow ();
		MakeTransparent ();
	}

	void DisableChildrenShadow()
	{
		Shadow[] shadow = gameObject.GetComponentsInChildren<Shadow>();
		foreach (Shadow sh in shadow)
		{
			sh.enabled = false;
		}
	}

	protected virtual void MakeTransparent()
	{
		var spriteRenderes = gameObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (var sr in spriteRenderes)
		{
			sr.color = new Color32(255, 255, 255, 0);
		}
	}

	void DisableChildrenCollider()
	{
		Collider2D[] col = gameObject.GetComponentsInChildren<Collider2D>();
		foreach (Collider2D c in col)
		{
			c.enabled = false;
		}
	}	
	
	void DisableChildrenRigibody()
	{
		Rigidbody2D[] ridgs = gameObject.GetComponentsInChildren<Rigidbody2D>();
		foreach (Rigidbody2D r in ridgs)
		{
			r.bodyType = RigidbodyType2D.Kinematic;
		}
	}	


	
}
