using UnityEngine;

/// Interface specifically for interacting with the
/// GvrPointerPhysicsRaycaster.
public interface IGvrGazeResponder
{
    /// Called when this object has been gazed upon.
    void OnGazeEnter();

    /// Called when transitioning from gazing at this object to gazing at empty
    /// space or another object.
    void OnGazeExit();

    /// Called when the object is being gazed upon and a trigger event occurs
    /// such as a screen tap in Cardboard or a standard Gamepad button click.
    void OnGazeTrigger();
}
