/*
 * Abstract end state that adds no transition, only an end colour and description.
 */
using UnityEngine;

namespace FSM.States {
  public abstract class Stop : State {
    protected Stop() { }

    public override Color color { get { return new Color32(255, 80, 0, 255); } }
    protected override string description { get { return "End State"; } }
  }
}
