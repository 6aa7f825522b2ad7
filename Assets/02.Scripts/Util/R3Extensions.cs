/*
 * Turns an Input System action's performed and canceled events into R3 streams for button press
 * and release. Subscribing attaches a handler to the action's event, and disposing the
 * subscription detaches it.
 */
using R3;
using UnityEngine.InputSystem;

namespace _02.Scripts.Util
{
    public static class R3Extensions
    {
        public static Observable<InputAction.CallbackContext> ButtonDownAsObservable(this InputAction? action)
        {
            return Observable.FromEvent<InputAction.CallbackContext>(
                    handler => action!.performed += handler, 
                    handler => action!.performed -= handler
                ).Where(ctx => ctx.ReadValueAsButton());
        }

        public static Observable<InputAction.CallbackContext> ButtonUpAsObservable(this InputAction? action)
        {
            return Observable.FromEvent<InputAction.CallbackContext>(
                    handler => action!.canceled += handler, 
                    handler => action!.canceled -= handler
                ).Where(ctx => !ctx.ReadValueAsButton());
        }
    }
}
