/*
 * Fits a panel to the screen's safe area. Each frame it compares Screen.safeArea with the last
 * area applied and, when they differ, converts the area from pixels into 0–1 anchors.
 */
using UnityEngine;

/**
 * @brief UI elements move away from notch gestures
 *
 */
public class safescaler : MonoBehaviour
{

    public RectTransform panel;
    Rect lastSafeArea = new Rect(0,0,0,0);
 
    Rect GetSafeArea()
    {
        return Screen.safeArea;  
    }

    private void Start()
    {
    }

    void ApplySafeArea(Rect area)
    {
        Vector2 anchorMin = area.position;
        Vector2 anchorMax = area.position + area.size;
        // Example: a safe area (0,80,1080,2220) on a 1080×2400 screen gives anchors (0,0.033) to
        // (1,0.958).
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        panel.anchorMin = anchorMin;
        panel.anchorMax = anchorMax;    
        lastSafeArea = area;
    }

    private void Update()
    {
        Rect safeArea = GetSafeArea();
 
        if (safeArea != lastSafeArea)
        {
            ApplySafeArea(safeArea);  
        }
    }
}
