/*
 * Declares an empty subclass that inherits everything from SpriteBaseMirror.
 */
using UnityEngine;

public class PackedSpriteMirror : SpriteBaseMirror {
}
