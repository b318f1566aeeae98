/*
 * Empty StateMachineBehaviour for an Animator state; it defines no callbacks.
 */
using UnityEngine;

public class Sound_fish_splash : StateMachineBehaviour {
}
