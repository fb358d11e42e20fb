/*
 * Holds the shared GameConfig and exposes it statically through the instance set in Awake.
 */
using UnityEngine;

public class ConfigController : MonoBehaviour
{
	public GameConfig config;
	public static ConfigController instance;
	public static GameConfig Config {
		get {
			return instance.config;
		}
	}
	public string KeyPref {
		get {
			return "game_config";
		}
	}
	void Awake () {
		instance = this;
	}

}
