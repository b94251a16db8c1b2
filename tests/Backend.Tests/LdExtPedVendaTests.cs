/*
 * Imports, changes and deletes order 5600001 through LdExtPedVenda.IncluiDados. Localizar then
 * checks that each fixed-width field lands in its property and that decimal amounts keep their
 * cents.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdExtPedVendaTests
  {
    // A line in the layout that LdExtPedVenda.IncluiDados reads.
    static string Linha(string Pedido, string Logistica, string Frete, string Tipo, string DescFin, string NomeAb)
    {
      // The order takes 10 characters, then six amounts zero-filled to 15: logistics, projected
      // return (fixed at 20), real return (30), freight, administrative cost (50) and commercial
      // cost (60). Table type 8, DescFin zero-filled to 8 and logistics short name 8 follow, 124
      // characters in all.
      return Pedido.PadRight(10) + Logistica.PadLeft(15, '0') + "000000000000020" + "000000000000030"
        + Frete.PadLeft(15, '0') + "000000000000050" + "000000000000060" + Tipo.PadRight(8)
        + DescFin.PadLeft(8, '0') + NomeAb.PadRight(8);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      LdExtPedVenda Pedido = new LdExtPedVenda();
      Assert.True(Pedido.IncluiDados(Teste.Linha("I", Linha("5600001", "10", "40", "TAB56", "3", "LOG56")), Teste.Banco), Pedido.Erro.Count > 0 ? Pedido.Erro[0].ToString() : "");

      LdExtPedVenda Lido = new LdExtPedVenda { NrPedido = "5600001" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((10m, 20m, 30m, 40m, 50m, 60m), (Lido.CustoLogistica, Lido.RentabilidadeProjetada, Lido.RentabilidadeReal, Lido.CustoFrete, Lido.CustoDespAdm, Lido.CustoDespCom));
      Assert.Equal(("TAB56", 3m, "LOG56"), (Lido.TipoTabela, Lido.DescFin, Lido.NomeAbLogistica));

      // Amounts keep their cents.
      Assert.True(Pedido.IncluiDados(Teste.Linha("A", Linha("5600001", "11.25", "41.5", "TAB57", "4.75", "LOG57")), Teste.Banco), Pedido.Erro.Count > 0 ? Pedido.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((11.25m, 41.5m, "TAB57", 4.75m, "LOG57"), (Lido.CustoLogistica, Lido.CustoFrete, Lido.TipoTabela, Lido.DescFin, Lido.NomeAbLogistica));

      // A delete line holds only the 10-character order number.
      Assert.True(Pedido.IncluiDados(Teste.Linha("D", "5600001".PadRight(10)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_ext_ped_venda WHERE nrPedido='5600001'").Rows);
    }
  }
}
