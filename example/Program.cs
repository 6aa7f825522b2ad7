using UnityEngine;

// The engine's part: start, then frames.
Engine.Start();
Engine.Frames(10);
