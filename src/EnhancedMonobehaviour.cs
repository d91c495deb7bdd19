/*
 * Base MonoBehaviour that caches component lookups. Each property looks up its target when the
 * stored reference is null and otherwise returns the stored one. The collection properties gather
 * child components, and their write-only setters switch every cached renderer, emitter, particle
 * system, collider or rigidbody together.
 */
using UnityEngine;

public abstract class EnhancedMonobehaviour : MonoBehaviour {
	
	#region CacheObjects
	private	Transform	_Transform;
	public	Transform	Transform {
		// Unity's overloaded null check treats a destroyed object as null, so a destroyed target
		// is looked up again on the next access.
		get { if(_Transform == null){_Transform = transform;}return _Transform;}}

	private	GameObject	_GameObject;
	public	GameObject	GameObject  {
		get { if(_GameObject == null){_GameObject = gameObject;}return _GameObject;}}
	
	private	Rigidbody	_Rigidbody;
	public	Rigidbody	Rigidbody	{
		get { if(_Rigidbody == null){_Rigidbody = rigidbody;}return _Rigidbody;}}

	private	Light		_Light;
	public	Light		Light		{
		// GetComponentInChildren searches this object first, then its children, and returns the
		// first Light found.
		get { if(_Light == null){_Light = GetComponentInChildren<Light>();}return _Light;}}
	
	private	Collider	_Collider;
	public	Collider	Collider	{
		get { if(_Collider == null){_Collider = collider;}return _Collider;}}

	private	Animation	_Animation;
	public Animation	Animation	{
		get {if(_Animation == null){_Animation = this.GetComponentInChildren< Animation >( );}return _Animation;}}

	private	Animation	_ParentAnimation;
	public Animation	ParentAnimation	{
		// Searches the parent's hierarchy, which includes this object and its siblings. A
		// transform with no parent makes Transform.parent null here.
		get {if(_ParentAnimation == null){ _ParentAnimation = Transform.parent.GetComponentInChildren< Animation >( ); }return _ParentAnimation;}}

	private CharacterController _CharacterController;
	public CharacterController  CharacterController {
		get{if(_CharacterController == null){_CharacterController = this.GetComponent<CharacterController>();}return _CharacterController;}}

	private	Camera		_MainCamera;
	public	Camera		MainCamera	
	{
		get{if(_MainCamera == null){_MainCamera = Camera.mainCamera;}return _MainCamera;}}

	/// <summary>
	/// Points from this object to the main camera, so its magnitude is the distance between them.
	/// </summary>
	public Vector3 VectorToCamera { get { return MainCameraTransform.position - Transform.position; } }

	private Transform	_MainCameraTransform;
	public	Transform	MainCameraTransform	{
		get{if(_MainCameraTransform==null){_MainCameraTransform = MainCamera.transform;}return _MainCameraTransform;}}

	#endregion

	#region CachedCollections
	// Get renders and set their enabled value
	private Renderer[] _Renderers;
	public Renderer[] Renderers {
		// The arrays are filled once, so child components added later are not included.
		get { if(_Renderers == null){_Renderers = this.GetComponentsInChildren<Renderer>( );} return _Renderers;} }
	
	public bool RenderersEnabled {
		set {
			foreach(Renderer renderer in Renderers) { renderer.enabled = value; }
		}
	}

	private ParticleEmitter[] _ParticleEmitters;
	public ParticleEmitter[] ParticleEmitters {
		get { if(_ParticleEmitters == null){_ParticleEmitters = this.GetComponentsInChildren<ParticleEmitter>( );} return _ParticleEmitters;} }
	
	public bool ParticleEmittersEnabled {
		set {
			foreach(ParticleEmitter emitter in ParticleEmitters) { emitter.enabled = value; }
		}
	}
	
	public bool ParticleEmittersEmitting {
		set {
			// Controls emission only and leaves each emitter's enabled flag as it is.
			foreach(ParticleEmitter emitter in ParticleEmitters) { emitter.emit = value; }
		}
	}

	private ParticleSystem[] _ParticleSystems;
	public ParticleSystem[] ParticleSystems {get {if (_ParticleSystems == null)
		{_ParticleSystems = this.GetComponentsInChildren<ParticleSystem>();}return _ParticleSystems;} }
	
	public bool ParticleSystemsEnabled {
		set {
			foreach(ParticleSystem particleSystem in ParticleSystems) {
				// True plays each system and false stops it. The components' enabled flags are
				// untouched.
				if(value){particleSystem.Play();
				}else{particleSystem.Stop();}}
		}
	}


	private Collider[] _Colliders;
	public Collider[] Colliders {get {if (_Colliders == null)
		{_Colliders = this.GetComponentsInChildren<Collider>();}return _Colliders;} }
	
	public bool CollidersEnabled {
		set {
			foreach(Collider collider in Colliders) { collider.enabled = value; }
		}
	}
	
	private Rigidbody[] _Rigidbodys;
	public Rigidbody[] Rigidbodys {get {if (_Rigidbodys == null)
		{_Rigidbodys = this.GetComponentsInChildren<Rigidbody>();}return _Rigidbodys;} }
	
	public bool RigidbodysEnabled {
		set {
			// Disabling makes each body kinematic. Enabling clears that and wakes the body so
			// physics resumes at once.
			foreach(Rigidbody rigidbody in Rigidbodys) { rigidbody.isKinematic = !value; if(value){rigidbody.WakeUp();}}
		}
	}
	
	private AudioSource[] _AudioSources;
	public AudioSource[] AudioSources {get {if (_AudioSources == null)
		{_AudioSources = this.GetComponentsInChildren<AudioSource>();}return _AudioSources;} }
	#endregion
}
