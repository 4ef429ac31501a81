/*
 * Address fields for printing; object initializers must set all four.
 */
namespace Shared.Common.Dtos.Print;
public class AddressPrintDto
{
    public required string Street { get; set; }
    public required string City { get; set; }
    public required string PostalCode { get; set; }
    public required string CountryName { get; set; }
}
