/*
 * Shows the I18N string numbered _index on the UILabel of the same object, and can swap its bitmap
 * font by language. Start caches the label, then applies the font, then the text. The setText
 * overloads and the index property let other code change the index later. An index of zero or
 * below leaves the current text untouched.
 */
using LuaInterface;
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UILabelExchange : MonoBehaviour
{
    private UILabel label;
    public int _index;
    public bool changeFont;

    void Start()
    {
        label = GetComponent<UILabel>();
        changeBitmapFont();
        setText();
    }

    public void setText(int index)
    {
        _index = index;
        changeBitmapFont();
        setText();
    }

    /// <summary>
    /// Prepends info to the localized text; e.g. info "x" and entry "Go" show "xGo".
    /// </summary>
    public void setText(string info, int index)
    {
        _index = index;
        changeBitmapFont();
        if (_index > 0)
        {
            label.text = info + I18N.text(_index);
        }
    }

    /// <summary>
    /// Fetches the label itself because the setText overloads may run before Start. Only zh_CN
    /// picks the first font, and every other language gets the second.
    /// </summary>
    private void changeBitmapFont()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
        if (changeFont)
        {
            if (I18N.language.Equals(LanguageType.ZH_CN))
            {
                label.bitmapFont = UILayer.getFont("MyFonts/haibao/haibao_jian");
            }
            else
            {
                label.bitmapFont = UILayer.getFont("MyFonts/haibao/haibao_fan");
            }
        }
    }

    private void setText()
    {
        if (_index > 0)
        {
            label.text = I18N.text(_index);
        }
    }

    /// <summary>
    /// Unlike setText(int), this refreshes neither the font nor the label reference, so the label
    /// must already be cached.
    /// </summary>
    public int index
    {
        get { return _index; }
        set
        {
            _index = value;
            setText();
        }
    }
}
