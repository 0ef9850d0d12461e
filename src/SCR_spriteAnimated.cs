/*
 * Animates a sprite sheet by shifting the texture offset on every material of the renderer,
 * optionally with continuous UV scrolling on top. Each animation index has its own speed, frame
 * count, starting cell and follow-up animation for when it ends. These come from the inspector or
 * from `AnimSetup`. `SetTexScale` sizes one cell, and `DrawFrame` turns the current cell plus
 * scroll into an offset. Negative speeds play frames backward.
 */
using UnityEngine;

public class SCR_spriteAnimated : MonoBehaviour
{

    /// <summary>
    /// Index 0 is cells per row and index 1 is cells per column.
    /// </summary>
    public int[] rowSize = new int[2];
    public float[] animSpeed;
    public int[] frameLimit;
    public int[] animOffset;
    /// <summary>
    /// Gives, for each animation, the animation that `PlayAnim` switches to when it ends. An entry
    /// pointing at its own index loops it.
    /// </summary>
    public int[] loop;
    public float[] texScrollSpeed = new float[2];
    float[] texScroll = new float[2];
    public Vector2 texScaleForced;
    public bool animOn;
    int frame;
    float frameCounter;
    int anim;
    Vector2 texScale;

    void Awake()
    {
        if (animOn)
        {
            SetTexScale();
            DrawFrame();
        }
    }

    public void AnimSetup(int[] _rowSize, float[] _animSpeed, int[] _frameLimit, int[] _animOffset, int[] _loop)
    {
        rowSize = _rowSize;
        animSpeed = _animSpeed;
        frameLimit = _frameLimit;
        animOffset = _animOffset;
        loop = _loop;
        animOn = true;
        SetTexScale();
        DrawFrame();
    }

    public void SetTexScale()
    {
        float x;
        float y;
        if (texScaleForced.x == 0)
        {
            // A forced scale of zero means the scale comes from the grid; for example, 4 cells per
            // row gives 0.25.
            x = 1f / rowSize[0];
        }
        else
        {
            x = texScaleForced.x;
        }
        if (texScaleForced.y == 0)
        {
            y = 1f / rowSize[1];
        }
        else
        {
            y = texScaleForced.y;
        }

        texScale = new Vector2(x, y);

        for (int i = 0; i < renderer.materials.Length; i++)
        {
            renderer.materials[i].SetTextureScale("_MainTex", texScale);
        }
    }

    void Update()
    {
        if (texScrollSpeed[0] != 0 || texScrollSpeed[1] != 0)
        {
            UpdateTexScroll();
        }

        if (animOn && animSpeed[anim] != 0)
        {
            UpdateAnim();
        }

    }

    void UpdateTexScroll()
    {

        for (int i = 0; i < 2; i++)
        {
            float amount = texScrollSpeed[i] * Time.deltaTime;
            amount = Mathf.Clamp(amount, -1, 1);
            texScroll[i] += amount;
            // Scroll wraps within -1 to 1 in both directions and is added on top of the frame
            // offset in `DrawFrame`.
            if (texScroll[i] >= 1)
            {
                texScroll[i]--;
            }
            if (texScroll[i] <= -1)
            {
                texScroll[i]++;
            }
        }
        DrawFrame();
    }

    void UpdateAnim()
    {
        float amount = animSpeed[anim] * Time.deltaTime;
        amount = Mathf.Clamp(amount, -1, 1);
        // Fractional frames build up in `frameCounter`. For example, speed 10 at 60 updates per
        // second adds about 0.167 each time, so the frame advances every sixth update.
        frameCounter += amount;

        if (animSpeed[anim] >= 0)
        {
            if (frameCounter >= 1)
            {
                frameCounter--;
                frame++;
                if (frame == frameLimit[anim])
                {
                    PlayAnim(loop[anim]);
                }
                else
                {
                    DrawFrame();
                }
            }
        }
        else // reverse anim
        {
            if (frameCounter <= -1)
            {
                frameCounter++;
                frame--;
                // Reverse play ends on passing frame 0, so frame 0 itself is drawn before the
                // switch.
                if (frame == -1)
                {
                    PlayAnim(loop[anim]);
                }
                else
                {
                    DrawFrame();
                }
            }
        }
    }

    public void PlayAnim(int newAnim)
    {
        anim = newAnim;
        if (animSpeed[anim] >= 0)
        {
            frame = 0;
        }
        else
        {
            // Reverse animations start on their last frame.
            frame = frameLimit[anim] - 1;
        }
        frameCounter = 0;
        DrawFrame();
    }

    public void SetFrame(int newFrame)
    {
        frame = newFrame;
        DrawFrame();
    }

    void DrawFrame()
    {
        // Without animation only the scroll offset is applied.
        int cell = animOn ? frame + animOffset[anim] : 0;
        float xOffset = texScroll[0];
        float yOffset = texScroll[1];

        if (animOn && texScaleForced.x == 0)
        {
            // The column is `cell` modulo cells per row; for example, with 4 per row, cell 6 is
            // column 2, giving x 0.5.
            xOffset += cell % rowSize[0] * texScale.x;
        }
        if (animOn && texScaleForced.y == 0)
        {
            // Rows count downward from the top, and row 0 sits one cell height below zero. With y
            // scale 0.25, cell 6 is row 1, giving y = −0.25 − 0.25 = −0.5.
            yOffset += (cell / rowSize[0] * -texScale.y) - texScale.y;
        }

        for (int i = 0; i < renderer.materials.Length; i++)
        {
            renderer.materials[i].SetTextureOffset("_MainTex", new Vector2(xOffset, yOffset));
        }
    }

}
