/*
 * Pairs a product SKU, held as a Guid, with a price.
 */
using System;

namespace Clients.SailPlay.Models
{
    public sealed class Gift
    {
        public Guid Sku { get; set; }

        public decimal Price { get; set; }
    }
}
