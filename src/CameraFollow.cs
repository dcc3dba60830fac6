using UnityEngine;

/// <summary>
/// The camera, kept over the character.
/// </summary>
public class CameraFollow : Singleton<CameraFollow>
{
    private void LateUpdate() {
        if (CharacterManager.Instance == null)
            return;
        Vector3 target = CharacterManager.Instance.transform.position;
        transform.position = new Vector3(target.x, target.y, transform.position.z);
    }
}
