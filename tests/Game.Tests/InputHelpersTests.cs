/*
 * Tests the input helpers. ButtonDown and ButtonUp observables split one action's performed values
 * into presses and releases. The registered DeltaTimeScale processor divides a Vector2 by the
 * unscaled frame time.
 */
using _02.Scripts.Util;
using R3;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class InputHelpersTests
{
    [Fact]
    public void ButtonObservablesSplitPressesFromReleases()
    {
        var action = new InputAction();
        var (downs, ups) = (0, 0);
        using var down = action.ButtonDownAsObservable().Subscribe(_ => downs++);
        using var up = action.ButtonUpAsObservable().Subscribe(_ => ups++);

        // The values 1, 0, 1 give two presses and one release.
        action.Perform(1);
        action.Perform(0);
        action.Perform(1);
        Assert.Equal((2, 1), (downs, ups));
    }

    [Fact]
    public void DeltaTimeScaleProcessorIsRegisteredAndDividesByUnscaledDeltaTime()
    {
        Engine.Start();
        var type = InputSystem.TryGetProcessor("DeltaTimeScale");
        var processor = (InputProcessor<Vector2>)System.Activator.CreateInstance(type, true);

        // With timeScale 0.5 the scaled delta is 0.125 s, but the unscaled delta is 0.25 s. So (1,
        // -2) / 0.25 = (4, -8); dividing by the scaled delta would give (8, -16).
        Time.timeScale = 0.5f;
        Engine.Frame(0.25f);
        Time.timeScale = 1f;

        Assert.Equal(new Vector2(4, -8), processor.Process(new Vector2(1, -2), null));
    }
}
