/*
 * A storable hyperlink value holding a URL and a target, which can be sealed against changes.
 * Empty is one shared sealed instance with an empty URL, created on first use.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Drawing;

[StoredClass("Hyperlink")]
public class Hyperlink : Sealable {
    string url = string.Empty;
    HyperlinkTarget target;

    static Hyperlink? empty;

    [StoredProperty]
    public string Url {
        get => url;
        set {
            // The seal check runs before the null check and even when the value is unchanged,
            // unlike the Target setter.
            CheckIsNotSealed();
            if (value == null)
                throw new ArgumentNullException();
            if (url != value)
                url = value;
        }
    }

    [StoredProperty]
    public HyperlinkTarget Target {
        get => target;
        set {
            // Setting the current value returns before the seal check, so this succeeds even on a
            // sealed instance.
            if (target == value)
                return;
            CheckIsNotSealed();
            target = value;
        }
    }

    public bool IsEmpty => string.IsNullOrWhiteSpace(Url);

    public static Hyperlink Empty {
        get {
            if (empty == null) {
                empty = new Hyperlink { Url = string.Empty };
                empty.Seal();
            }

            return empty;
        }
    }

    public override bool Equals(object? obj) {
        return obj is Hyperlink hl && hl.Url == Url && hl.Target == Target;
    }

    /// <summary>
    /// Hashing only the URL stays consistent with Equals, since equal links share a URL.
    /// </summary>
    public override int GetHashCode() {
        return Url.GetHashCode();
    }

    public override Sealable Clone() {
        var hyperlink = new Hyperlink {
            Url = Url,
            Target = Target
        };
        return hyperlink;
    }
}
