/*
 * Shares cached WaitForSeconds instances for trap coroutines, so each yield reuses one object
 * instead of allocating.
 */
using UnityEngine;

public class TrapConfig  {

    public static WaitForSeconds FREQUENCY = new WaitForSeconds(0.05f);
    public static WaitForSeconds DELAY_FIRE = new WaitForSeconds(0.5f);
    public static WaitForSeconds DELAY_STOP = new WaitForSeconds(3f);
    public static WaitForSeconds DELAY_RELOAD = new WaitForSeconds(3f);

}
