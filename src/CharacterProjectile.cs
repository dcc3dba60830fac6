/*
 * Configures a character projectile from a shared collection entry matched by id, then plays
 * sounds and hides itself on certain game events. Awake copies the entry's pool size, damage,
 * speed, range, rate and clips into the fields, so Inspector values for those are overwritten, and
 * subscribes two event handlers that only OnDestroy removes. Each enable plays the fire clip and
 * each 2D collision plays the hit clip.
 */
using UnityEngine;

public class CharacterProjectile : MonoBehaviour {

    [SerializeField]
    private ProjectileCollection projectileCollection;

    [SerializeField]
    protected string id;

    [SerializeField]
    protected int poolQuantity;

    /// <summary>
    /// Attack damage
    /// </summary>
    [SerializeField]
    protected float damage;

    /// <summary>
    /// Projectile's Speed
    /// </summary>
    [SerializeField]
    protected float speed;

    /// <summary>
    /// Projectile's range
    /// </summary>
    [SerializeField]
    protected float range;

    /// <summary>
    /// Fire rate
    /// </summary>
    [SerializeField]
    protected float rate;

    protected AudioClip fireSFX, hitSFX;

    [SerializeField]
    protected Vector3 forceDirection;

    protected Vector2 startPostion;

    protected virtual void Awake() {
        Initialize();
        EVENT.OnCharacterStateChanged += EVENT_OnCharacterStateChanged;
        EVENT.OnLevelStateChanged += EVENT_OnLevelStateChanged;
    }

    private void OnDestroy() {
        EVENT.OnCharacterStateChanged -= EVENT_OnCharacterStateChanged;
        EVENT.OnLevelStateChanged -= EVENT_OnLevelStateChanged;
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so fireSFX is already copied here; every later
    /// re-enable plays it again.
    /// </summary>
    protected virtual void OnEnable() {
        SFXManager.Instance.PlayCharacterProjectileStartSFX(fireSFX);
    }

    public void OnCollisionEnter2D(Collision2D collision) {
        SFXManager.Instance.PlayCharacterProjecttileHitSFX(hitSFX);
    }

    internal void Initialize() {

        // When no entry has this id, Find returns the element type's default, which for a
        // reference type makes the next line throw.
        var collection = projectileCollection.projectiles.Find(m => m.id == id);

        this.poolQuantity = collection.poolQuantity;
        this.damage = collection.damage;
        this.speed = collection.speed;
        this.range = collection.range;
        this.rate = collection.rate;
        this.fireSFX = collection.fireClip;
        this.hitSFX = collection.hitClip;
    }

    #region DELEGATE METHODS

    /// <summary>
    /// SetActive(false) does not call OnDestroy, so the handlers stay subscribed and keep running
    /// while the object is inactive.
    /// </summary>
    private void EVENT_OnCharacterStateChanged(object sender, CharacterStateChangedEventArgs e) {

        var state = e.characterState;
        switch (state) {
        case CharacterState.REPSAWN:
            this.gameObject.SetActive(false);
            break;
        default:
            break;
        }
    }

    private void EVENT_OnLevelStateChanged(object sender, LevelStateChangedEventArgs e) {

        var state = e.levelState;

        switch (state) {
        case LevelState.ND_HALF_REPLAYING:
            this.gameObject.SetActive(false);
            break;
        default:
            break;
        }
    }

    #endregion

    #region PUBLIC INTERFACES

    internal virtual void DisableProjecttile() {

    }

    internal virtual int GetPoolQuantity() {
        return this.poolQuantity;
    }

    internal virtual float GetRate() {
        return this.rate;
    }

    internal virtual float GetDamage() {
        return this.damage;
    }

    /// <summary>
    /// The implicit conversion to Vector2 drops the z component of startPos.
    /// </summary>
    internal void SetStartPosition(Vector3 startPos) {
        startPostion = startPos;
    }

    #endregion
}
