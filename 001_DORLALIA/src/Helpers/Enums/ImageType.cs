/*
 * Image categories numbered implicitly from Invalid = 0 to Other = 6.
 */
namespace DORLALIA.Helpers.Enums;

public enum ImageType
{
    Invalid,
    Equipment,
    Personnel,
    Map,
    IndividualLog,
    PhotoAlbum,
    Other,

}
