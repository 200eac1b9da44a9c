/*
 * Draws an outline around a TextMesh by adding eight child text copies in Start. Each LateUpdate
 * copies the text and its settings into them and places each copy a few pixels away in screen
 * space, one per direction.
 */
using UnityEngine;

public class PELTERIA_TextOutLine : MonoBehaviour
{
    /// <summary>
    /// 当前文字
    /// </summary>
    TextMesh textMesh;

    /// <summary>
    /// 偏移单位
    /// </summary>
    public float pixelSize = 1;

    /// <summary>
    /// 轮廓颜色
    /// </summary>
    public Color outlineColor = Color.black;

    void Start()
    {
        textMesh = GetComponent<TextMesh>();
        MeshRenderer mr = GetComponent<MeshRenderer>();

        //生成一个mesh来保存文字
        for (int i = 0; i < 8; i++)
        {
            // Each copy gets its own material cloned from the source renderer's material, with
            // shadows off.
            GameObject o = new GameObject("outline", typeof(TextMesh));
            // One outline child is made for each of the eight offset directions.
            o.transform.parent = transform;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
            MeshRenderer mr1 = o.GetComponent<MeshRenderer>();
            mr1.material = new Material(mr.material);
            mr1.castShadows = false;
            mr1.receiveShadows = false;
        }
    }

    void LateUpdate()
    {
        //世界坐标转化为屏幕坐标
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        // The outline takes the text's alpha, so fading the text fades the outline too.
        outlineColor.a = textMesh.color.a;

        // Every child is treated as an outline, so any other child must also carry a TextMesh.
        for (int i = 0; i < transform.childCount; i++)
        {


            TextMesh mesh = transform.GetChild(i).GetComponent<TextMesh>();
            mesh.color = outlineColor;
            mesh.text = textMesh.text;
            mesh.alignment = textMesh.alignment;
            mesh.anchor = textMesh.anchor;
            mesh.characterSize = textMesh.characterSize;
            mesh.font = textMesh.font;
            mesh.fontSize = textMesh.fontSize;
            mesh.fontStyle = textMesh.fontStyle;
            mesh.richText = textMesh.richText;
            mesh.tabSize = textMesh.tabSize;
            mesh.lineSpacing = textMesh.lineSpacing;
            mesh.offsetZ = textMesh.offsetZ;

            //根据特定的偏移计算当前屏幕坐标
            Vector3 screenOffset = GetOffset(i) * pixelSize;
            // The screen point keeps its depth, so each copy stays at the text's distance from the
            // camera. With pixelSize 2, child 1 shifts by (2, 2) pixels.
            Vector3 outLocalPoint = Camera.main.ScreenToWorldPoint(screenPoint + screenOffset);
            mesh.transform.position = outLocalPoint;
        }

    }

    /// <summary>
    /// 根据id取得偏移
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    Vector3 GetOffset(int i)
    {
        // Offsets run clockwise from straight up through all eight neighbours. i % 8 repeats the
        // pattern for child indexes past 7.
        switch (i % 8)
        {
            case 0:
                return new Vector3(0, 1, 0);
            case 1:
                return new Vector3(1, 1, 0);
            case 2:
                return new Vector3(1, 0, 0);
            case 3:
                return new Vector3(1, -1, 0);
            case 4:
                return new Vector3(0, -1, 0);
            case 5:
                return new Vector3(-1, -1, 0);
            case 6:
                return new Vector3(-1, 0, 0);
            case 7:
                return new Vector3(-1, 1, 0);
            default:
                return Vector3.zero;
        }
    }
}
