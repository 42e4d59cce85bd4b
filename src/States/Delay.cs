/*
 * Waits duration seconds after being entered, then proceeds to the configured next state; while
 * active, its title shows the seconds left.
 */
using UnityEngine;

namespace FSM.States {
  public class Delay : Passthru {
    private float _time;

    [SerializeField] public float duration = 2f;

    public Delay() { }

    public override bool important { get { return false; } }
    public override float width { get { return 70f; } }

    protected override void Init() { }

    protected override void Enter() { _time = duration; }

    protected override void Execute() {
      // With duration 2 and 0.5 s frames, the fourth Execute brings _time to 0 and proceeds.
      _time -= Time.deltaTime;
      if (_time <= 0f) Proceed();
    }

    protected override void Exit() { }

    protected override string title { get { return active ? _time.ToString("F2") : base.title; } }
    public override Color color { get { return new Color32(200, 200, 255, 255); } }
  }
}
