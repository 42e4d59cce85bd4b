/*
 * Abstract branching state: a subclass picks an index, and Proceed(int) moves to the state at that
 * position in choices.
 */
using UnityEngine;
using DalberelUtil;

namespace FSM.States {
  public abstract class Decision : State {
    [SerializeField, HideInInspector] protected State[] choices;
    [SerializeField] protected string[] labels;

    protected Decision() { }

    protected void Proceed(int index) {
      // An index outside choices throws here, before any transition starts.
      Proceed(choices[index]);
    }
    protected override string description { get { return "Override description property to edit this text."; } }
    public override Color color { get { return Constants.Colors.meadow; } }

    protected virtual string[] defaultIdentifiers { get { return new string[]{"no", "yes"}; } }
  }
}
