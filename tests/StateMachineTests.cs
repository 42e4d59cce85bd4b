/*
 * Tests drive a state machine runtime the way the engine would: each test builds it on a
 * GameObject, calls Start, then steps frames through SendMessage("Update") with Time.deltaTime set
 * per frame. Probe records its lifecycle calls into a string, so a test can compare the exact
 * order of calls. Timer and Pick expose protected members of Delay and Decision.
 * Application.isPlaying is static and shared, and one test sets it false, so the constructor sets
 * it back to true before each test.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using FSM;
using FSM.States;

namespace FSM.Tests {
  /// <summary>Logs its lifecycle calls, and whether it was active in Exit.</summary>
  public class Probe : State {
    public string log = "";
    protected override string description { get { return ""; } }
    protected override void Init() { log += "init "; }
    protected override void Enter() { log += "enter "; }
    protected override void Execute() { log += "execute "; }
    /// <summary>
    /// Concatenating a bool gives "True" or "False", so "exitTrue" shows that the state was still
    /// active during Exit.
    /// </summary>
    protected override void Exit() { log += "exit" + active + " "; }
    /// <summary>
    /// Exposes the protected Proceed, so a test can request a transition from inside the state
    /// itself.
    /// </summary>
    public void Go(State next) { Proceed(next); }
  }

  public class Timer : Delay {
    /// <summary>
    /// Exposes the protected title: it holds the name before Start, then the remaining time as text
    /// while the timer counts down.
    /// </summary>
    public string shown { get { return title; } }
  }

  public class Pick : Decision {
    public Pick(params State[] choices) { this.choices = choices; }
    protected override void Init() { }
    protected override void Enter() { }
    protected override void Execute() { }
    protected override void Exit() { }
    /// <summary>
    /// Indexes into the choices given to the constructor, so with two choices only 0 and 1 are
    /// valid.
    /// </summary>
    public void Go(int index) { Proceed(index); }
  }

  public class StateMachineTests {
    public StateMachineTests() { Application.isPlaying = true; }

    /// <summary>
    /// Order matters: the first state listed is the one that Start enters.
    /// </summary>
    private static StateMachineRuntime Machine(params State[] states) {
      StateMachineRuntime machine = new GameObject("Machine").AddComponent<StateMachineRuntime>();
      machine.states.AddRange(states);
      return machine;
    }

    /// <summary>
    /// The delta defaults to 0, so frames in tests that don't care about timing never advance a
    /// Delay.
    /// </summary>
    private static void Frame(StateMachineRuntime machine, float deltaTime = 0f) {
      Time.deltaTime = deltaTime;
      machine.gameObject.SendMessage("Update");
    }

    [Fact]
    public void StartEntersTheFirstStateAndEachUpdateExecutesOnlyTheActive() {
      Probe a = new Probe(), b = new Probe();
      StateMachineRuntime machine = Machine(a, b);
      machine.Start();
      Frame(machine);
      Frame(machine);
      // Start gives a "init enter", and the two frames add one execute each; b was only
      // initialised.
      Assert.Equal("init enter execute execute ", a.log);
      Assert.Equal("init ", b.log);
    }

    [Fact]
    public void AnEmptyListStartsNothing() {
      StateMachineRuntime machine = Machine();
      machine.Start();
      Frame(machine);
      Assert.Null(machine.active);
    }

    [Fact]
    public void NextExitsTheActiveStateWhileActiveAndEntersTheNextOrHalts() {
      Probe a = new Probe(), b = new Probe();
      StateMachineRuntime machine = Machine(a, b);
      machine.Start();
      machine.Next(b);
      Assert.Equal("init enter exitTrue ", a.log);
      Assert.Same(b, machine.active);
      machine.Next(null);
      Assert.Equal("init enter exitTrue ", b.log);
      Assert.Null(machine.active);
    }

    [Fact]
    public void ProceedGoesToAStateOfTheSameRuntimeOrItselfButNotToAForeignOne() {
      Probe a = new Probe(), b = new Probe();
      StateMachineRuntime machine = Machine(a, b);
      machine.Start();
      a.Go(a);
      // A self-transition exits and re-enters the state without running Init again.
      Assert.Equal("init enter exitTrue enter ", a.log);
      a.Go(b);
      Assert.Same(b, machine.active);
      // The new Probe was never initialised by any runtime, so Proceed to it throws.
      Assert.Throws<InvalidOperationException>(() => b.Go(new Probe()));
    }

    [Fact]
    public void ResetExitsTheActiveStateAndInitialisesAllThenEntersTheFirstInPlayMode() {
      Probe a = new Probe(), b = new Probe();
      StateMachineRuntime machine = Machine(a, b);
      machine.Start();
      machine.Next(b);
      machine.Reset();
      // Reset exits b, runs Init on every state, then enters the first state again.
      Assert.Equal("init enter exitTrue init enter ", a.log);
      Assert.Equal("init enter exitTrue init ", b.log);
      Assert.Same(a, machine.active);
      a.Go(b);
      Assert.Same(b, machine.active);
    }

    [Fact]
    public void ASharedStateIsBoundToTheRuntimeThatInitialisedItLast() {
      Probe shared = new Probe(), b = new Probe();
      StateMachineRuntime first = Machine(shared), last = Machine(shared, b);
      first.Start();
      // Both runtimes initialise shared, but last does so second, so shared's Proceed acts on
      // last.
      last.Start();
      shared.Go(b);
      Assert.Same(b, last.active);
      Assert.Same(shared, first.active);
    }

    [Fact]
    public void ActiveIsTheLiveStateInPlayModeAndTheFirstOutsideIt() {
      Probe a = new Probe(), b = new Probe();
      StateMachineRuntime machine = Machine(a, b);
      machine.Start();
      machine.Next(b);
      Assert.Same(b, machine.active);
      Application.isPlaying = false;
      // Outside play mode, active reports the first listed state, not the live one.
      Assert.Same(a, machine.active);
    }

    [Fact]
    public void DelayCountsDownFromDurationEachTimeItIsEnteredThenProceeds() {
      Timer timer = new Timer { name = "Timer", duration = 1f };
      Probe next = new Probe();
      typeof(Passthru).GetField("_next", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timer, next);
      StateMachineRuntime machine = Machine(timer, next);
      Assert.Equal("Timer", timer.shown);
      machine.Start();
      // Duration 1 minus three frames of 0.25 leaves 0.25; the fourth frame reaches 0 and the
      // timer proceeds.
      for (int i = 0; i < 3; i++) Frame(machine, 0.25f);
      Assert.Equal("0.25", timer.shown);
      Frame(machine, 0.25f);
      Assert.Same(next, machine.active);
      machine.Next(timer);
      Frame(machine, 0.25f);
      // Re-entering restarts the count at 1, so one frame leaves 0.75.
      Assert.Equal("0.75", timer.shown);
    }

    [Fact]
    public void ADelayOfZeroWithNoNextStateHaltsTheMachineOnTheFirstFrame() {
      StateMachineRuntime machine = Machine(new Delay { duration = 0f });
      machine.Start();
      Frame(machine);
      Assert.Null(machine.active);
    }

    [Fact]
    public void DecisionProceedsToTheChosenIndexAndThrowsOutsideItsChoices() {
      Probe no = new Probe(), yes = new Probe();
      Pick pick = new Pick(no, yes);
      StateMachineRuntime machine = Machine(pick, no, yes);
      machine.Start();
      pick.Go(1);
      Assert.Same(yes, machine.active);
      Assert.Throws<IndexOutOfRangeException>(() => pick.Go(2));
    }

    [Fact]
    public void NopStaysActiveUntilNextIsCalled() {
      NOP nop = new NOP();
      Probe b = new Probe();
      StateMachineRuntime machine = Machine(nop, b);
      machine.Start();
      for (int i = 0; i < 3; i++) Frame(machine, 1f);
      Assert.Same(nop, machine.active);
      machine.Next(b);
      Assert.Same(b, machine.active);
    }

    [Fact]
    public void EnteringAnActiveStateOrExitingAnInactiveOneThrows() {
      Probe shared = new Probe();
      StateMachineRuntime first = Machine(shared), second = Machine(shared), other = Machine(new Probe());
      first.Start();
      second.Start();
      other.Start();
      // shared is already active from the two Starts, so entering it again throws.
      Assert.Throws<InvalidOperationException>(() => other.Next(shared));
      first.Next(null);
      // first has already exited shared, so exiting it a second time, while inactive, throws.
      Assert.Throws<InvalidOperationException>(() => second.Next(null));
    }
  }
}
