using UnityEngine;

/// <summary>
/// A line of gears, one a tile from the top-left, each turned angleOffset further than the one
/// before and all spinning at speed degrees a second. A horizontal facing (Left/Right) stands the
/// line up as a column; otherwise it lies as a row.
/// </summary>
public class GearController : MonoBehaviour
{
    public void Construct(GameObject gearPrefab, Color color, int count, float angleOffset, float speed, bool isHorizontal, int sortingOrder)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject gear = gearPrefab.Create(transform);
            gear.transform.localPosition = isHorizontal
                ? new Vector3(Configs.TileWidth * 0.5f, -(i + 0.5f) * Configs.TileHeight, 0)
                : new Vector3((i + 0.5f) * Configs.TileWidth, -Configs.TileHeight * 0.5f, 0);
            gear.transform.localRotation = Quaternion.Euler(0, 0, angleOffset * i);
            gear.AddSortingOrder(sortingOrder);
            gear.SetColor(color);
            gear.GetOrAddComponent<Spin>().Speed = speed;
        }
    }
}
