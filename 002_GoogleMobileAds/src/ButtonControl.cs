/*
 * Plays idle, hover and click clips on a UI Button and fires the Button's own submit only after
 * the click clip has run. Start or OnEnable saves the parent and local position. The first
 * LateUpdate that finds a parent then either wraps the button in a new parent with the same name
 * that carries the Animation component, or adds that component to the button itself. Pointer
 * callbacks set flags that LateUpdate turns into cross-fades. state is -1 before setup, 1 while a
 * click clip runs, and 0 after the wrapper is built or a click completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ButtonControl : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
	bool mouseOver;
	/// <summary>
	/// Starts true so the first LateUpdate, with mouseOver false, sees a change and fades to the
	/// idle loop; after that a fade starts only when the pointer enters or leaves.
	/// </summary>
	bool previousMouseOver = true;
	public float delay = 1f;
	public bool createParent = true;
	public static ButtonControl lastButtonPressed;
	public AnimationClip idleAnim, hoverOverAnim, clickAnim;
	int state = -1;
	public bool clampButtonForever;
	public bool sendMes;
	public bool delayOverride;
	public bool overrideTimeScale;
	Animation animationComp;
	float delta;
	Button button;
	public bool transition;
	Transform parent;
	RectTransform rectTrans;
	Vector3 buttonPos;
	/// <summary>
	/// Set once the Animation component exists; stops initialize from wrapping the button or adding
	/// components a second time.
	/// </summary>
	bool opened;
	public AudioClip clip;
	public Transform prefab;

	void Start () {
		if (!opened && createParent) {
			disableButtonParameters ();
			state = -1;
			parent = transform.parent;
			rectTrans = GetComponent <RectTransform> ();
			// Saved so createParentTrans can put the wrapper where the button was.
			buttonPos = rectTrans.localPosition;
		} else if (!opened) {
			disableButtonParameters ();
			parent = transform;
		}
	}
	/// <summary>
	/// With transition and interactivity off, a pointer click still reaches OnPointerClick here but
	/// does not fire the Button; only invokeClick does, after the click clip.
	/// </summary>
	void disableButtonParameters () {
		button = GetComponent <Button> ();
		button.transition = Selectable.Transition.None;
		button.interactable = false;
	}
	/// <summary>
	/// Runs before Start on first activation and again on each re-enable, refreshing the saved
	/// parent and position until setup has happened.
	/// </summary>
	void OnEnable () {
		if (!opened && createParent) {
			state = -1;
			parent = transform.parent;
			rectTrans = GetComponent <RectTransform> ();
			buttonPos = rectTrans.localPosition;
		} else if (!opened) {
			parent = transform;
		}
	}
	void initialize () {
		if (!opened && createParent) {
			createParentTrans ();
		} else if (!opened) {
			noParentBegin ();
		}
	}
	void noParentBegin () {
		opened = true;
		animationComp = parent.gameObject.AddComponent<Animation> ();
		animationComp.AddClip (idleAnim, idleAnim.name);
		animationComp.AddClip (hoverOverAnim, hoverOverAnim.name);
		animationComp.AddClip (clickAnim, clickAnim.name);
		animationComp.clip = idleAnim;
		animationComp.Stop ();
	}
	void spawnPrefab () {
		if (prefab) {
			Transform prefabSpawn = Instantiate (prefab);
			prefabSpawn.SetParent (transform);
			prefabSpawn.localScale = Vector3.one;
			prefabSpawn.localPosition = Vector3.zero;
			Destroy (prefabSpawn.gameObject, 0.5f);
		}
	}
	/// <summary>
	/// The new object takes the button's place under its old parent, so the clips animate the
	/// wrapper while the button keeps its own scale.
	/// </summary>
	Transform createParentTrans () {
		opened = true;
		Transform newParent = new GameObject ().transform;
		newParent.name = transform.name;
		newParent.SetParent (parent);
		Vector3 localScale = transform.localScale;
		transform.SetParent (newParent);		
		transform.localPosition = Vector3.zero;
		transform.localScale = localScale;
		animationComp = newParent.gameObject.AddComponent<Animation> ();
		animationComp.AddClip (idleAnim, idleAnim.name);
		animationComp.AddClip (hoverOverAnim, hoverOverAnim.name);
		animationComp.AddClip (clickAnim, clickAnim.name);
		animationComp.clip = idleAnim;
		animationComp.Stop ();
		RectTransform parentRect = newParent.gameObject.AddComponent <RectTransform> ();
		RectTransform buttonRect = transform.GetComponent <RectTransform> ();
		parentRect.sizeDelta = buttonRect.sizeDelta;
		Vector2 currentPos = buttonRect.anchoredPosition;
		parentRect.anchoredPosition = buttonRect.anchoredPosition;
		// The wrapper takes the saved position, and the button is zeroed inside it so it is not
		// offset twice.
		parentRect.localPosition = buttonPos;
		buttonRect.anchoredPosition = currentPos;
		buttonRect.localPosition = Vector3.zero;
		parentRect.pivot = buttonRect.pivot;
		state = 0;
		return newParent;
	}
	void LateUpdate() {
		// Setup waits for a parent; the hover check below then runs in the same frame with the new
		// Animation component.
		if (state == -1) {
			if (transform.parent) {
				initialize ();
			} 
		}
		else if (state == 1) {
			// Unscaled time lets the delay run while Time.timeScale is 0. Example: a 0.4 s click
			// clip with delayOverride off gives delay 0.4, so the submit fires on the first frame
			// past 0.4 s.
			delta += Time.unscaledDeltaTime;
			if (overrideTimeScale) {
				animationComp [clickAnim.name].time = delta;
			}
			if (delta > delay) {
				if (overrideTimeScale) {
					animationComp [clickAnim.name].time = delay;
				}
				delta = 0f;
				state = 0;
				invokeClick ();
			}
			if (overrideTimeScale) {
				animationComp.Sample ();
			}
		}
		if (previousMouseOver != mouseOver) {
			previousMouseOver = mouseOver;
			if (mouseOver) {
				// Hover and idle loop on layer 0 while PlayAnim puts the click clip on layer 1, so
				// a click plays over the loop.
				animationComp [hoverOverAnim.name].layer = 0;
				animationComp [hoverOverAnim.name].wrapMode = WrapMode.Loop;
				animationComp.CrossFade (hoverOverAnim.name);
			} else {
				animationComp [idleAnim.name].layer = 0;
				animationComp [idleAnim.name].wrapMode = WrapMode.Loop;
				animationComp.CrossFade (idleAnim.name);
			}
		}
	}
	void invokeClick () {
		// Set before the submit so the Button's listeners can read which control fired; the Button
		// is interactable only for this call because it ignores submit otherwise.
		lastButtonPressed = this;
		button.interactable = true;
		PointerEventData pointerData = new PointerEventData (EventSystem.current);
		ExecuteEvents.Execute <ISubmitHandler> (button.gameObject, pointerData, ExecuteEvents.submitHandler);
		button.interactable = false;
	}
	public void OnPointerEnter (PointerEventData eventData) {
		mouseOver = true;
	}
	public void OnPointerExit (PointerEventData eventData) {
		mouseOver = false;
	}
	public void OnPointerDown (PointerEventData eventData) {
		
	}
	public void OnPointerUp (PointerEventData eventData) {
	}
	public void OnPointerClick (PointerEventData eventData) {
		// Clicks during a running click clip are ignored, so repeated taps neither restart it nor
		// queue extra submits.
		if (state != 1) {
			state = 1;
			spawnPrefab ();
			PlayAnim (clickAnim.name, 1f, 0.1f);
			PlaySFX.playSFX.PlayAudioClip (clip, false, transform, false);
			if (sendMes) {
				SendMessage ("click");
			}
			if (transition) {
				GameControl.gameControl.transition ();
			}
		}
	}
	public void invoked (string message) {
		print (message);
	}
	public void PlayAnim (string name, float customSpeed, float blendChosen) {
		delta = 0f;
		animationComp [name].layer = 1;
		animationComp [name].speed = customSpeed;
		if (clampButtonForever) {
			animationComp [name].wrapMode = WrapMode.ClampForever;
		} else {
			animationComp [name].wrapMode = WrapMode.Once;
		}
		// Unless delayOverride is set, the wait before the submit equals the clip length.
		if (!delayOverride) {
			delay = animationComp [name].length;
		}
		// Here LateUpdate poses the clip by hand, so it starts without a blend.
		if (overrideTimeScale) {
			animationComp.Play (name);
		} else {
			animationComp.CrossFade (name, blendChosen);
		}
		animationComp [name].time = 0;
	}
}
