/*
 * A state whose hooks all do nothing, so the machine stays in it until something else calls Next
 * or Reset.
 */
using UnityEngine;

namespace FSM.States {
  public class NOP : State {
    public NOP() { }
    public override Color color { get { return new Color32(255, 80, 0, 255); } }
    protected override string description { get { return "Nothing."; } }
    protected override void Init() { }

    protected override void Enter() { }

    protected override void Execute() { }

    protected override void Exit() { }
  }
}
