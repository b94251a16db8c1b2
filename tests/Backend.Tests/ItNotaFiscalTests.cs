/*
 * Checks that ItNotaFiscal.IncluiDados inserts, changes and deletes one row of ldp_it_nota_fiscal
 * from fixed-width lines. After each step Localizar reads the row back under the key NF4001,
 * series 1, sequence 1, item IT4001 of establishment 401.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ItNotaFiscalTests
  {
    // A line in the layout that ItNotaFiscal.IncluiDados reads: the key, then NrPedcli,
    // NatOperacao and eleven 10-character values (VlMercLiq .. PercRedIss, ICMS, PIS, COFINS).
    static string Linha(string Pedido, string Natureza, params string[] Valores)
    {
      // Key widths are establishment 3, note 16, series 5, sequence 4 and item 6; 0001 reads back
      // as NrSeqFat 1. The order number (12) and nature (6) follow.
      string Texto = "401" + "NF4001".PadRight(16) + "1".PadRight(5) + "0001" + "IT4001" + Pedido.PadRight(12) + Natureza.PadRight(6);
      // Each value is zero-filled on the left to 10 characters, so 100.50 becomes 0000100.50 and
      // reads back as 100.5.
      foreach (string Valor in Valores) Texto += Valor.PadLeft(10, '0');
      return Texto;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ItNotaFiscal Item = new ItNotaFiscal();
      Assert.True(Item.IncluiDados(Teste.Linha("I", Linha("PED41", "5102", "100.50", "2", "50.25", "100.50", "1.5", "55", "10", "20", "18", "1.65", "7.6")), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      ItNotaFiscal Lido = new ItNotaFiscal { CodEstabel = "401", NrNotaFis = "NF4001", Serie = "1", NrSeqFat = 1, ItCodigo = "IT4001" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("PED41", "5102", 100.5m, 2m, 50.25m, 100.5m, 1.5m), (Lido.NrPedcli, Lido.NatOperacao, Lido.VlMercLiq, Lido.QtFaturada, Lido.VlPreuni, Lido.VlTotItem, Lido.PesoLiqFat));
      Assert.Equal((55m, 10m, 20m, 18m, 1.65m, 7.6m), (Lido.VlPretab, Lido.PercRedIpi, Lido.PercRedIss, Lido.ICMS, Lido.PIS, Lido.COFINS));

      Assert.True(Item.IncluiDados(Teste.Linha("A", Linha("PED42", "6102", "200", "4", "50", "200", "3", "60", "0", "0", "12", "3.3", "15.2")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("PED42", "6102", 200m, 4m, 12m, 15.2m), (Lido.NrPedcli, Lido.NatOperacao, Lido.VlMercLiq, Lido.QtFaturada, Lido.ICMS, Lido.COFINS));

      // A delete line stops after the nature field and carries no values.
      Assert.True(Item.IncluiDados(Teste.Linha("D", Linha("", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_it_nota_fiscal WHERE CodEstabel='401' AND NrNotaFis='NF4001'").Rows);
    }
  }
}
