/*
 * While a PixelPerfectCamera with retroSnap renders this object, OnWillRenderObject moves it onto
 * the nearest asset pixel relative to the camera. OnRenderObject then puts back the real position,
 * so game logic never sees the snapped value. Half-pixel offsets keep the alignment when the
 * camera's pixel width or height is odd. The fractional part of the sprite pivot keeps sprites
 * with non-integer pivots aligned.
 */
using UnityEngine;

public class PixelSnap : MonoBehaviour
{
    private Sprite sprite;
    private Vector3 actualPosition;
    private bool shouldRestorePosition;

    // Start is called before the first frame update
    void Start()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            sprite = spriteRenderer.sprite;
        }
        else
        {
            sprite = null;
        }
    }

    void OnWillRenderObject()
    {
        Camera currentCamera = Camera.current;
        // Camera.current is null outside a camera's render, so nothing is snapped then.
        if (!currentCamera)
        {
            return;
        }

        PixelPerfectCamera ppc = currentCamera.GetComponent<PixelPerfectCamera>();
        bool usingRetroSnap = ppc == null ? false : ppc.retroSnap;

        if (!usingRetroSnap)
        {
            return;
        }

        shouldRestorePosition = true;

        actualPosition = this.transform.position;

        // Example: a camera 360 pixels high with orthographic size 5 gives 36 screen pixels per
        // world unit.
        float cameraPixelsPerUnit = currentCamera.pixelHeight / (2.0f * currentCamera.orthographicSize);
        float worldSpacePixel = 1.0f / cameraPixelsPerUnit;

        Vector2 cameraPosition2D = currentCamera.transform.position.xy();
        Vector2 worldPosition2D = actualPosition.xy();
        Vector2 offsetFromCamera = worldPosition2D - cameraPosition2D;

        Vector2 offsetFromWorldPixel = new Vector2(0.0f, 0.0f);
        offsetFromWorldPixel.x = (currentCamera.pixelWidth % 2 != 0) ? 0.5f : 0.0f;
        offsetFromWorldPixel.y = (currentCamera.pixelHeight % 2 != 0) ? 0.5f : 0.0f;

        Vector2 pivotFromCenterOffset = new Vector2(0.0f, 0.0f);
        if (sprite != null)
        {
            pivotFromCenterOffset = sprite.pivot - new Vector2(Mathf.Floor(sprite.pivot.x), Mathf.Floor(sprite.pivot.y));
            if (!usingRetroSnap)
            {
                float scaled = cameraPixelsPerUnit / sprite.pixelsPerUnit;
                pivotFromCenterOffset *= scaled;
            }
        }

        if (usingRetroSnap)
        {
            float assetPixelsPerUnit = ppc.assetsPixelsPerUnit;
            float assetSpacePixel = 1.0f / assetPixelsPerUnit;
            float pixelFit = cameraPixelsPerUnit / assetPixelsPerUnit;
            // Converts the half-pixel screen offset into asset pixels; with 36 screen and 18 asset
            // pixels per unit, 0.5 becomes 0.25.
            offsetFromWorldPixel.x /= pixelFit;
            offsetFromWorldPixel.y /= pixelFit;
            // Example with 16 asset pixels per unit and zero offsets: an x offset of 1.03 is 16.48
            // asset pixels, rounds to 16 and snaps to 1.0.
            offsetFromCamera.x = (Mathf.Round(offsetFromCamera.x / assetSpacePixel - offsetFromWorldPixel.x) + offsetFromWorldPixel.x + pivotFromCenterOffset.x) * assetSpacePixel;
            offsetFromCamera.y = (Mathf.Round(offsetFromCamera.y / assetSpacePixel - offsetFromWorldPixel.y) + offsetFromWorldPixel.y + pivotFromCenterOffset.y) * assetSpacePixel;
        }
        else
        {
            offsetFromCamera.x = (Mathf.Round(offsetFromCamera.x / worldSpacePixel - offsetFromWorldPixel.x) + offsetFromWorldPixel.x + pivotFromCenterOffset.x) * worldSpacePixel;
            offsetFromCamera.y = (Mathf.Round(offsetFromCamera.y / worldSpacePixel - offsetFromWorldPixel.y) + offsetFromWorldPixel.y + pivotFromCenterOffset.y) * worldSpacePixel;
        }

        worldPosition2D = offsetFromCamera + cameraPosition2D;
        // z comes from the real position, and OnRenderObject restores the real position after this
        // render.
        this.transform.position = new Vector3(worldPosition2D.x, worldPosition2D.y, actualPosition.z);
    }

    void OnRenderObject()
    {
        if (shouldRestorePosition)
        {
            shouldRestorePosition = false;
            this.transform.position = actualPosition;
        }
    }
}
