using UnityEngine;

/// <summary>
/// The shot of every weapon: it flies from its start the way the character faced when it was
/// fired, and turns off past its range, so that CharacterFire reuses it.
/// </summary>
public class FlyingProjectile : CharacterProjectile {

    protected override void OnEnable() {
        base.OnEnable();
        forceDirection = new Vector3((float)CharacterBehaviour.direction, 0f);
    }

    private void Update() {
        transform.position += forceDirection * speed * Time.deltaTime;
        if (Vector2.Distance(transform.position, startPostion) > range)
            DisableProjecttile();
    }

    internal override void DisableProjecttile() {
        gameObject.SetActive(false);
    }
}
