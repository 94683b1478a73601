// Stand-in for EZGUI's PackedSprite (an atlas sprite; only its type is used).
public class PackedSprite : SpriteBase
{
}
