/*
 * A golden dumpling never disappears through the polling, because its IsToDisappear is always
 * false.
 */
using UnityEngine;

public class FoodGoldenDumplingLifeCircleController : FoodLifeCircleController
{
    protected override bool IsToDisappear()
    {
        return false;
    }

    protected override void Disappear()
    {
        Debug.Log("GoldenDumpling can not disappear in a normal way");
    }
}
