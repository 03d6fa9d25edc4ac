/*
 * Uses the base social behaviour unchanged, with no overrides.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocGameCenter : SocBase {

}
