using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Amazon.OffersService.Models;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Office 365 offer catalogue that the host keeps (POST office365/offers): each product of a
    /// region with its offers, stored as one Office365Setting of the panel (OrgId 0).
    /// </summary>
    public static class Office365Offers
    {
        public const string Setting = "O365Offers";

        public static List<CustomerOfferDto> Load()
        {
            var row = new UnitOfWork().Repository<Office365Setting>().FirstOrDefault(x => x.OrgId == 0 && x.Setting == Setting);
            return row == null ? new List<CustomerOfferDto>() : JsonConvert.DeserializeObject<List<CustomerOfferDto>>(row.Settings) ?? new List<CustomerOfferDto>();
        }

        /// <summary>Adds each offer, replacing the one of the same region and product.</summary>
        public static void Save(IEnumerable<CustomerOfferDto> offers)
        {
            var catalogue = Load();
            foreach (var offer in offers ?? new List<CustomerOfferDto>())
            {
                catalogue.RemoveAll(x => string.Equals(x.Region, offer.Region, StringComparison.OrdinalIgnoreCase) && x.Products?.ProductId == offer.Products?.ProductId);
                catalogue.Add(offer);
            }
            Store(catalogue);
        }

        /// <summary>Removes the offer of that id from every product; false when none holds it.</summary>
        public static bool Remove(string offerId)
        {
            var catalogue = Load();
            var removed = catalogue.Sum(x => x.Offers?.RemoveAll(o => o.OfferId.ToString() == offerId) ?? 0);
            Store(catalogue);
            return removed > 0;
        }

        static void Store(List<CustomerOfferDto> catalogue)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<Office365Setting>();
                var row = rows.FirstOrDefault(x => x.OrgId == 0 && x.Setting == Setting);
                if (row == null)
                {
                    rows.Add(new Office365Setting { OrgId = 0, Setting = Setting, Settings = JsonConvert.SerializeObject(catalogue) });
                }
                else
                {
                    row.Settings = JsonConvert.SerializeObject(catalogue);
                    rows.Update(row);
                }
                scope.Complete();
            }
        }
    }
}
