/*
 * On click, runs the base behaviour, then plays its sound and its animation when each is assigned.
 */
using UnityEngine;

public class Toy : ToyBase
{
    public AudioClip _clip;

    public Animation _ani;

    public override void InitToyData()
    {
        base.InitToyData();
    }

    public override void Click()
    {
        base.Click();

        if (_clip != null)
        {
            AudioManager.PlaySound(_clip);
        }

        if (_ani != null)
        {
            _ani.Play();
        }
    }
}
