/*
 * Tests a camera extension that keeps an orthographic view inside a 2D box collider, driven
 * through the virtual camera's stage callbacks. Each pass gives the camera a new state at (30, 10)
 * with no correction and returns the corrected position, so each result shows only that pass's
 * correction. The first Body pass after setup leaves the position unchanged.
 */
using Unity.Cinemachine;
using UnityEngine;
using Xunit;

public class CustomConfinerTests
{
    // A 20 x 10 box centred at (10, 0): a 10 x 10 collider on a transform scaled 2 x 1.
    private static CustomConfiner CreateConfinedCamera()
    {
        var box = new GameObject("Bounds").AddComponent<BoxCollider2D>();
        box.transform.position = new Vector3(10, 0, 0);
        box.transform.localScale = new Vector3(2, 1, 1);
        box.size = new Vector2(10, 10);
        var camera = new GameObject("Camera");
        camera.AddComponent<CinemachineVirtualCameraBase>();
        var confiner = camera.AddComponent<CustomConfiner>();
        confiner.BoundingShape2D = box;
        return confiner;
    }

    private static Vector3 Pass(CustomConfiner confiner, float orthographicSize, float aspect,
        CinemachineCore.Stage stage = CinemachineCore.Stage.Body)
    {
        var vcam = confiner.GetComponent<CinemachineVirtualCameraBase>();
        vcam.State = new CameraState
        {
            Lens = new LensSettings { OrthographicSize = orthographicSize, Aspect = aspect },
            RawPosition = new Vector3(30, 10, 0)
        };
        vcam.InvokePostPipelineStageCallback(stage, 0.1f);
        return vcam.State.GetCorrectedPosition();
    }

    private static void Destroy(CustomConfiner confiner, BoxCollider2D box)
    {
        Object.Destroy(box.gameObject);
        Object.Destroy(confiner.gameObject);
    }

    [Fact]
    public void BodyPassAfterInvalidateResetsThenKeepsTheViewInsideTheBox()
    {
        var confiner = CreateConfinedCamera();

        Assert.Equal(new Vector3(30, 10, 0), Pass(confiner, 2, 2));
        // Half-height 2 and half-width 4 inside x 0 to 20 and y -5 to 5 keep the centre within x 4
        // to 16 and y -3 to 3, so (30, 10) clamps to (16, 3).
        Assert.Equal(new Vector3(16, 3, -10), Pass(confiner, 2, 2));
        confiner.InvalidateBoundDamp();
        Assert.Equal(new Vector3(30, 10, 0), Pass(confiner, 2, 2));
        Assert.Equal(new Vector3(16, 3, -10), Pass(confiner, 2, 2));
        Destroy(confiner, (BoxCollider2D)confiner.BoundingShape2D);
    }

    [Fact]
    public void ViewLargerThanTheBoxIsCentredOnThatAxis()
    {
        var confiner = CreateConfinedCamera();
        // Uses up the first pass, which leaves the position unchanged.
        Pass(confiner, 6, 0.5f);

        // Half-height 6 exceeds the box's 5, so y is centred at 0; half-width 3 allows x up to 17.
        Assert.Equal(new Vector3(17, 0, -10), Pass(confiner, 6, 0.5f));
        // Half-width 20 exceeds the box's 10, so x is centred at 10; half-height 1 allows y up to
        // 4.
        Assert.Equal(new Vector3(10, 4, -10), Pass(confiner, 1, 20));
        Destroy(confiner, (BoxCollider2D)confiner.BoundingShape2D);
    }

    [Fact]
    public void OtherStagesAndNoBoundingShapeLeaveTheCameraAlone()
    {
        var confiner = CreateConfinedCamera();
        var box = (BoxCollider2D)confiner.BoundingShape2D;
        // Uses up the first pass, so the asserts below would show a clamp if one happened.
        Pass(confiner, 2, 2);

        Assert.Equal(new Vector3(30, 10, 0), Pass(confiner, 2, 2, CinemachineCore.Stage.Aim));
        confiner.BoundingShape2D = null;
        Assert.Equal(new Vector3(30, 10, 0), Pass(confiner, 2, 2));
        Destroy(confiner, box);
    }
}
