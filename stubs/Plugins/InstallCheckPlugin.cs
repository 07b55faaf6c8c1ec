// Stand-in for the install-check plug-in's InstallCheckPlugin (the scripts only add it and never ask it anything).
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour {
}
