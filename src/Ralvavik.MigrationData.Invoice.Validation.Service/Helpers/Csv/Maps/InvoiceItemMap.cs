/*
 * Tells CsvHelper which header column fills each ImportInvoiceItemModel property when a CSV row is
 * read as an item; the decimal columns all go through the one TestDecimalConverter instance
 * created here.
 */
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

using Ralvavik.MigrationData.Invoice.Validation.Service.Models;
using Ralvavik.MigrationData.Validation.Service.Helpers.Csv;

namespace Ralvavik.MigrationData.Invoice.Validation.Service.Helpers.Csv.Maps
{
    public sealed class InvoiceItemMap : ClassMap<ImportInvoiceItemModel>
    {
        public InvoiceItemMap()
        {
            var parser = new TestDecimalConverter();

            // Default(value, false) applies the default only when the field is empty, not when
            // conversion fails, e.g. an empty Quantity gives 0 while "abc" still raises a
            // conversion error; Optional lets a column be absent from the header.
            Map(m => m.Quantity).Name("Quantity").Default(0, false);
            Map(m => m.Type).Name("type");
            Map(m => m.GrossPaidPrice).Name("grossPaidPrice").Default(decimal.Zero, false).TypeConverter(parser);
            Map(m => m.Discount).Name("discount").Default(decimal.Zero, false).Optional().TypeConverter(parser);
            Map(m => m.Sku).Name("sku");
            Map(m => m.TaxAmount).Name("taxAmount").Optional().TypeConverter(parser);
            Map(m => m.TaxPercent).Name("taxPercent").Optional().TypeConverter(parser); ;
            Map(m => m.ArticleNumber).Name("articleNumber").Optional();
            Map(m => m.ArticleName).Name("articleName");
            Map(m => m.ArticleGroup).Name("articleGroup").Optional();
            Map(m => m.ArticleDataUpdated).Name("articleDataUpdated").Optional();
            // An empty awardsBonus reads as true, matching the XML reader, which also turns a null
            // value into true.
            Map(m => m.AwardsBonus).Name("awardsBonus").Optional().Default(true, false);
            Map(m => m.Spare1).Name("spare1").Optional();
            Map(m => m.Spare2).Name("spare2").Optional();
            Map(m => m.Spare3).Name("spare3").Optional();
            Map(m => m.Spare4).Name("spare4").Optional();
            Map(m => m.Spare5).Name("spare5").Optional();
            Map(m => m.Spare6).Name("spare6").Optional();
            Map(m => m.Spare7).Name("spare7").Optional();
            Map(m => m.Spare8).Name("spare8").Optional();
            Map(m => m.Spare9).Name("spare9").Optional();
            Map(m => m.Spare10).Name("spare10").Optional();
            Map(m => m.DateSpare1).Name("dateSpare1").Optional();
            Map(m => m.DateSpare2).Name("dateSpare2").Optional();
            Map(m => m.DateSpare3).Name("dateSpare3").Optional();
            Map(m => m.DateSpare4).Name("dateSpare4").Optional();
            Map(m => m.DateSpare5).Name("dateSpare5").Optional();
            // FileLineNumber has no column; CsvToModelHelper sets it from the parser row after the
            // record is read.
            Map(m => m.FileLineNumber).Ignore();
        }
    }
}
