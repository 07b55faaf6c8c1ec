// Stand-in for the install-check plug-in's InstallCheckPlugin (the scripts only add it; no app is ever found installed).
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour {
}
