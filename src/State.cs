/*
 * Base class for the states that a StateMachineRuntime drives. The runtime calls the internal
 * _Init, _Enter, _Execute and _Exit wrappers, which check the lifecycle order and then call the
 * subclass's abstract hooks. _Init binds the state to one machine and clears its active flag.
 * _Enter throws if the state is already entered, and _Exit throws if it was never entered. A
 * subclass changes state by calling Proceed, which passes the next state to its machine's Next.
 */
using System;
using UnityEngine;
using DalberelUtil;

namespace FSM {
  public abstract class State : ScriptableObject {
    protected abstract void Init();
    protected abstract void Enter();
    protected abstract void Execute();
    protected abstract void Exit();
    protected abstract string description {get;}

    protected State() { }

    private bool _active = false;
    private StateMachineRuntime _machine;

    protected bool active { get { return _active; } }
    public virtual bool important { get { return true; } }
    public virtual float width { get { return 120f; } }
    public virtual Color color { get { return Color.white; } }
    protected virtual string title { get { return base.name; } }
    protected void Proceed(State next) {
      if (next == this) {
        Debug.LogWarning("State " + name + " just transitioned into itself. This is discouraged in the current relase of this Library.");
      }
      // Only a non-null target is checked here; null goes on to Next, which halts the machine.
      if (next != null && next._machine != _machine) throw new InvalidOperationException("State " + next + " doesn't belong to the same StateMachineRuntime as " + name);
      _machine.Next(next);
    }

    internal void _Init(StateMachineRuntime machine) {
      if (_machine != null && _machine != machine) {
        Debug.LogWarning("State " + name + " is being re-initialized with a new StateMachineRuntime on " + machine.gameObject.name);
      }
      _machine = machine;
      _active = false;
      Init();
    }

    internal void _Enter(StateMachineRuntime machine) {
      if (_active) throw new InvalidOperationException("State " + name + " was entered twice.");
      _active = true;
      Enter();
    }
    internal void _Exit(StateMachineRuntime machine) {
      if (!_active) throw new InvalidOperationException("State " + name + " was exited but not entered.");
      // Exit runs before the flag is cleared, so active still reads true inside a subclass's Exit.
      Exit();
      _active = false;
    }
    internal void _Execute(StateMachineRuntime machine) {
      Execute();
    }
  }
}
