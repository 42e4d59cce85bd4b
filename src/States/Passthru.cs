/*
 * Abstract state with one serialized successor, _next, which subclasses reach by calling the
 * parameterless Proceed.
 */
using UnityEngine;
using FSM;

namespace FSM.States {
  public abstract class Passthru : State {
    [SerializeField] private State _next;

    protected Passthru() { }

    protected void Proceed() { Proceed(_next); }

    protected override string description { get { return "Proceed to next state when done."; } }
  }
}
