/*
 * Checks animation and timing against a stepped engine clock. Tweens are built from named
 * configurations and started by an FSM state or by Execute. Timers are run by TimerDaemon, which
 * the tests expect to disable itself once no timer remains. FreeTween agents are checked with and
 * without a delay. The expected positions all follow from the progress test, which records steps
 * of 0.2 for a 0.1 s timer, so each Host frame is worth 0.02 s.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker.Actions;
using Lornedor;
using Lornedor.Timers;
using UnityEngine;
using Xunit;
using Configuration = Lornedor.SimpleTween.NamedConfiguration;

public class TweenAndTimerTests : SceneTest
{
	/// <summary>
	/// The configurations are appended to the component's list, so Execute can later pick one by
	/// its name.
	/// </summary>
	static SimpleTween Tween(string name, params Configuration[] configurations)
	{
		var tween = new GameObject(name).AddComponent<SimpleTween>();
		tween.configurations.AddRange(configurations);
		return tween;
	}

	[Fact]
	public void AnFsmStateBeginsItsTransfiguresWhichTweenAfterTheirDelayWithTheirInterpolation()
	{
		// Door waits 0.05 s and then eases in over 0.2 s; dS is set to false as it stands.
		var door = Tween("Door", new Configuration { name = "Open", delay = 0.05f, duration = 0.2f, dS = false, pE = new Vector3(10, 0, 0), interpolation = new Interpolation(Interpolation.Type.EaseIn) });
		door.transform.localPosition = new Vector3(-1, 0, 0);
		var open = door.gameObject.AddComponent<Transfigure>();
		open.configuration = "Open";
		var lid = Tween("Lid", new Configuration { duration = 0.1f, pE = new Vector3(0, 2, 0) });
		lid.transform.localPosition = new Vector3(0, 1, 0);
		// lift sets no configuration name, yet the assertions expect Lid's only configuration to
		// run.
		var lift = lid.gameObject.AddComponent<Transfigure>();
		var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Open", new TransfigureExecution { transfigures = new[] { open, lift } });

		// Nothing else starts the tweens: once frames run, the state's action sets both going.
		// After three frames Lid has progress 0.4, giving 1 + 0.4 × 1 = 1.4.
		Host.Frames(3);
		Assert.Equal(-1f, door.transform.localPosition.x);
		Assert.Equal(1.4f, lid.transform.localPosition.y, 4);
		Host.Frame();
		// Door is still in its delay after three frames, then sits at zero on its first tween
		// frame, not at its old −1.
		Assert.Equal(Vector3.zero, door.transform.localPosition);
		Host.Frames(5);
		// 2.5 is a quarter of the way to 10, the eased value partway through the 0.2 s run.
		Assert.Equal(2.5f, door.transform.localPosition.x, 3);
		Assert.Equal(new Vector3(0, 2, 0), lid.transform.localPosition);
		Host.Frames(6);
		Assert.Equal(new Vector3(10, 0, 0), door.transform.localPosition);
		Assert.False(TimerDaemon.Singleton.enabled);
	}

	[Fact]
	public void ASecondExecuteCancelsTheFirstTween()
	{
		var door = Tween("Door", new Configuration { name = "Open", duration = 1f, pE = new Vector3(10, 0, 0) },
			new Configuration { name = "Close", duration = 0.1f, pE = new Vector3(-5, 0, 0) });
		door.Execute("Open");
		Host.Frames(5);
		// After 0.1 s of the 1 s Open run, Close takes over. Ten frames (0.2 s) are more than
		// Close needs, so −5 shows Open stopped moving the door.
		door.Execute("Close");
		Host.Frames(10);
		Assert.Equal(new Vector3(-5, 0, 0), door.transform.localPosition);
		Assert.False(TimerDaemon.Singleton.enabled);
	}

	[Fact]
	public void TheTimerDaemonReportsProgressCompletesOnceAndDropsCancelledOrResetTimers()
	{
		var deltas = new List<float>();
		int completed = 0, dropped = 0, instant = 0;
		TimerDaemon.Begin(new Timer(0.1f), (t, d) => deltas.Add(d), t => completed++);
		var cancelled = TimerDaemon.Begin(new Timer(0.1f), (t, d) => dropped++, t => dropped += 100);
		var reset = new Timer(0.1f);
		TimerDaemon.Begin(reset, (t, d) => dropped++, t => dropped += 100);
		// A zero-length timer with a single callback completes inside Begin, before any frame.
		TimerDaemon.Begin(new Timer(0f), () => instant++);
		Assert.Equal(1, instant);

		Host.Frames(2);
		cancelled.Cancel();
		reset.Reset();
		Host.Frames(10);
		// Only progress calls are counted, so a completion (+100) would show. Six means neither
		// dropped timer ever completes.
		Assert.Equal(6, dropped);
		// Progress starts at 0 and rises by 0.2 per 0.02 s frame; the last value is exactly 1 and
		// completion fires once.
		Assert.Equal(new[] { 0f, 0.2f, 0.4f }, deltas.Take(3).Select(d => (float)System.Math.Round(d, 4)));
		Assert.Equal(1f, deltas.Last());
		Assert.Equal(1, completed);
		Assert.False(TimerDaemon.Singleton.enabled);

		// A negative duration makes a timer that never finishes, even after 60 frames.
		var endless = new Timer(-1f);
		endless.Begin();
		Host.Frames(60);
		Assert.False(endless.done);
	}

	[Fact]
	public void TimeLayersScaleTheTimeTheirTimersMeasure()
	{
		TimeLayer.Default.timeScale = 0.5f;
		var game = new Timer(0.1f, TimeLayer.Default);
		game.Begin();
		Host.Frames(5);
		// At half speed, five 0.02 s frames measure 0.05 s, which is half of 0.1.
		Assert.Equal(0.5f, game.delta, 3);

		var paused = TimeLayer.Layer(3);
		paused.timeScale = 0f;
		float before = paused.time;
		// Layer time follows the wall clock rather than Host frames. A scale of 0 freezes it, and
		// the range allows for imprecise sleeps.
		System.Threading.Thread.Sleep(30);
		Assert.Equal(before, paused.time);
		paused.timeScale = 1f;
		System.Threading.Thread.Sleep(30);
		Assert.InRange(paused.time - before, 0.02f, 5f);
	}

	[Fact]
	public void FreeTweenRunsAgentsAtOnceOrAfterTheirDelay()
	{
		var a = new GameObject("A").transform;
		var b = new GameObject("B").transform;
		FreeTween.Add(new FreeTween.Agent { tween = new FreeTween.TimedTween(0.1f), targets = { new FreeTween.TransformPosition(a, Space.Self) { end = Vector3.one } } });
		FreeTween.Add(new FreeTween.Agent
		{
			delay = new FreeTween.TimeDelay(0.05f), tween = new FreeTween.TimedTween(0.1f), interpolation = new Interpolation(Interpolation.Type.EaseOut),
			targets = { new FreeTween.TransformScale(b, Space.World) { start = Vector3.one, end = new Vector3(2, 2, 2) } }
		});

		Host.Frames(3);
		// Agent A has no delay and reaches 0.6 of its way to (1,1,1) after three frames.
		Assert.Equal(0.6f, a.localPosition.x, 4);
		Assert.Equal(Vector3.one, b.localScale);
		Host.Frames(2);
		// 1.64 means the eased value is 0.64 of the way from 1 to 2.
		Assert.Equal(1.64f, b.localScale.x, 4);
		Host.Frames(5);
		Assert.Equal(Vector3.one, a.localPosition);
		Assert.Equal(new Vector3(2, 2, 2), b.localScale);
		Assert.Empty(FreeTween.Singleton.activeAgents);

		FreeTween.TransformTarget here = new FreeTween.TransformPosition(a, Space.Self);
		// SetCurrentTo(true) copies the transform's current position into end.
		here.SetCurrentTo(true);
		Assert.Equal(Vector3.one, ((FreeTween.TransformPosition)here).end);
	}
}
