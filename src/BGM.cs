using UnityEngine;

/// <summary>
/// Boss music: plays while enabled, as AudioLoop does.
/// </summary>
public class BGM : AudioLoop {
}
