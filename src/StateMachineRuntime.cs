/*
 * Runs one State at a time from the states list. Start calls Reset, which initialises every state
 * and enters the first one; Update calls the active state's Execute each frame. Next exits the
 * current state and enters the given one.
 */
using System.Collections.Generic;
using UnityEngine;
using DalberelUtil;

namespace FSM {
  public class StateMachineRuntime : MonoBehaviour {
    public List<State> states = new List<State>();
    [SerializeField] internal Vector2 scroll = Vector2.zero;

    private State begin { get { return states.First(); } }
    private State _active;
    /// <summary>
    /// Outside play mode this reports the first listed state instead of _active.
    /// </summary>
    public State active { get { return Application.isPlaying ? _active : begin; } }

    public StateMachineRuntime() {}

    public void Next(State next) {
      if (_active != null) {
        _active._Exit(this);
      }
      // _active is replaced even when next is null, so a null target leaves no state running and
      // Update then does nothing.
      _active = next;
      if (_active != null) {
        _active._Enter(this);
      } else {
        Debug.LogWarning("StateMachine.Next(null) is not encouraged. Provide a Stop state instead. Statemachine Halted.");
      }
    }

    public void Start() {
      Reset();
      if (_active == null) {
        Debug.LogWarning("StateMachine.Start() found no States to work with. Statemachine Halted.");
      }
    }

    public void Reset() {
      // Exits the current state before re-initialising all states, then in play mode enters the
      // start state, so the active state is always one that was entered.
      if (_active != null) {
        _active._Exit(this);
      }
      foreach(State s in states) {
        s._Init(this);
      }
      _active = begin;
      if (Application.isPlaying && _active != null) {
        _active._Enter(this);
      }
    }

    private void Update() {
      if (_active != null) {
        _active._Execute(this);
      }
    }
  }
}
