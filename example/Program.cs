// Plays the Unity engine's part: builds a machine as a user would in the inspector, starts it,
// then runs its frames until the Stop state is active.
using System;
using System.Reflection;
using UnityEngine;
using FSM;
using FSM.States;

namespace Example {
  /// <summary>Goes back to its first choice on the first visit, on to the second after that.</summary>
  public class Again : Decision {
    private int visits;
    public Again(State no, State yes) { choices = new State[]{no, yes}; }
    protected override void Init() { visits = 0; }
    protected override void Enter() { visits++; }
    protected override void Execute() { Proceed(visits == 1 ? 0 : 1); }
    protected override void Exit() { }
  }

  public class End : Stop {
    protected override void Init() { }
    protected override void Enter() { }
    protected override void Execute() { }
    protected override void Exit() { }
  }

  public static class Program {
    public static void Main() {
      Application.isPlaying = true;
      StateMachineRuntime machine = new GameObject("Machine").AddComponent<StateMachineRuntime>();
      Delay wait = new Delay { name = "Wait", duration = 1f };
      End end = new End { name = "End" };
      Again again = new Again(wait, end) { name = "Again" };
      // Unity's serializer fills Passthru's private next state from the inspector.
      typeof(Passthru).GetField("_next", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wait, again);
      machine.states.AddRange(new State[]{wait, again, end});

      machine.Start();
      for (int frame = 1; machine.active != end; frame++) {
        Time.deltaTime = 0.25f;
        machine.gameObject.SendMessage("Update");
        Console.WriteLine("frame " + frame + ": " + machine.active.name);
      }
    }
  }
}
