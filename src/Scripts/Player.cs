using UnityEngine;

public class Player : MonoBehaviour {
    public static bool inPosition;
    public static bool oneButtonMode;
    public static bool accelerometer;
    public static float rotationMultiplier = 1;
    public GameObject questNotification;
    public GameObject speechBubble;

    public static void ChangeCharacter(string name) {
    }

    // t stands over a curb, outside the road
    public static bool isInCurbZ(Transform t) {
        return t.position.z < GenerationManager.horizontalMin || t.position.z > GenerationManager.horizontalMax;
    }

    // the same for an item of a wave, whose z the wave scales by 2.05 right after
    public static bool isInCurbZ2(Transform t) {
        float z = t.parent.position.z + t.localPosition.z * 2.05f;
        return z < GenerationManager.horizontalMin || z > GenerationManager.horizontalMax;
    }
}
