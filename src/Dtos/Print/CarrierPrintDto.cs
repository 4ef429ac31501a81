/*
 * Carrier code, name and VAT number for printing, all required.
 */
namespace Shared.Common.Dtos.Print;
public class CarrierPrintDto
{
    public required string Code { get; set; }
    public required string Name { get; set; }
    public required string VatNumber { get; set; }
}
