/*
 * MonoBehaviour host for a behavior tree. Awake hands setup to BTreeExtended.TreeInit, and Update
 * runs behavior.Behave. The host keeps an integer root state that publishes eventStateChanged when
 * it changes. It also exposes named lists of timers, randomizers, root states, conditionals and
 * actions, with virtual getters that return delegates by index. The base getters return the
 * default delegate for every index, so a subclass overrides both the names and the getters.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BTree/Tree")]
public class BTree		: EnhancedMonobehaviour{
	/// <summary>
	/// Frame number of the last Behave call, used so the tree runs at most once per frame even if
	/// BehaviorUpdate is called again.
	/// </summary>
	private int			updatedFrame;
	public int			_rootState;

	[HideInInspector]
	public int			rootIndex = -1;
	[HideInInspector]
	public List<BTreeNode> nodes = new List<BTreeNode>( );

	public BtBehaviorComponent.DebugLevel   debugingLevel;
    public BtBehavior                       behavior        = null;
    
	public Subscription eventStateChanged                   = new Subscription( );

	void Awake  ( ) { BehaviorInit( ); }
	void Update ( ) { BehaviorUpdate( ); }

    protected void BehaviorInit() { BTreeExtended.TreeInit(this); }
    /// <summary>
    /// Does nothing until a behavior is assigned.
    /// </summary>
    protected void BehaviorUpdate() { if (behavior == null) { return; } if (Time.frameCount == updatedFrame) { return; } updatedFrame = Time.frameCount; behavior.Behave( debugingLevel ); }
      
	public virtual bool isEnabled { set { enabled = value; } }

    public int rootState { get { return _rootState; } set { if (_rootState == value) { return; }_rootState = value; eventStateChanged.Publish(); } }
    public virtual int							RootState ( )						{ return rootState; }
    /// <summary>
    /// Setter form used as an action result. It assigns the state, publishing only on change, and
    /// always reports Success.
    /// </summary>
    public virtual BtBehavior.BehaviorReturnCode RootState (int newState)			{ rootState = newState; return BtBehavior.BehaviorReturnCode.Success; }

	// Timer node references
	public virtual string[] timers { get { return new string[]{"Default Timer"}; } }
	public virtual Func<float>	GetTimer ( int thisIndex ) {
		// Every index falls to the default case, so any index, including an out-of-range one,
		// yields DefaultTimer.
		switch( thisIndex ) { default: return new Func<float>(DefaultTimer); }
	}
	public virtual float		DefaultTimer    (){ return Time.time; }

	// Randomizer node references
	public virtual string[] randomizers { get { return new string[]{"Default Random"}; } }
	public virtual Func<float> GetRandomizer ( int thisIndex ) { switch( thisIndex ){ default:  return new Func<float>(DefaultRandomizer);} }
	public virtual float		DefaultRandomizer   ( ){ return Randomize.Float(1); }
	
	// State node references
	public virtual string[] rootStates	    { get { return new string[]{"Idle", "Searching"}; }
	}
	
	// Conditional node references
	public virtual string[] conditionals    { get { return new string[] { "Default Conditional", "Other Conditional" }; } }
	/// <summary>
	/// Logs the requested index on every call, then returns DefaultConditional for any index.
	/// </summary>
	public virtual Func<bool>   GetConditional       ( Int32 thisIndex ) { Debug.Log("Returned Default (TREE) on:"+thisIndex);  switch( thisIndex ) { default: return new Func<bool>(DefaultConditional); } }
    /// <summary>
    /// Logs only at the Basic, Intermediate or Verbose levels, and returns true regardless.
    /// </summary>
    public bool DefaultConditional(){ switch( debugingLevel ) {case BtBehaviorComponent.DebugLevel.Basic:Debug.Log("DefaultConditional");break;case BtBehaviorComponent.DebugLevel.Intermediate:Debug.Log("DefaultConditional");break;case BtBehaviorComponent.DebugLevel.Verbose:Debug.Log("DefaultConditional");break;} return( true ); }

	// Action node references
	public virtual string[] actions         { get { return new string[]{ "DefaultAction", "Second Action"}; } }
	public virtual Func<BtBehavior.BehaviorReturnCode> GetAction(Int32 thisIndex) { switch( thisIndex ) { default: return new Func<BtBehavior.BehaviorReturnCode>(DefaultAction); } }
	/// <summary>
	/// Same logging rule as DefaultConditional, and it always reports Success.
	/// </summary>
	public BtBehavior.BehaviorReturnCode DefaultAction() { switch( debugingLevel ){case BtBehaviorComponent.DebugLevel.Basic:Debug.Log("DefaultAction");break;case BtBehaviorComponent.DebugLevel.Intermediate:Debug.Log("DefaultAction");	break;case BtBehaviorComponent.DebugLevel.Verbose:Debug.Log("DefaultAction");break;} return( BtBehavior.BehaviorReturnCode.Success ); }

}
