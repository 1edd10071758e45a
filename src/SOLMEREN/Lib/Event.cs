// Imported by FeedItem.cs; it holds no type the game uses.
namespace SOLMEREN.Lib.Event
{
}
