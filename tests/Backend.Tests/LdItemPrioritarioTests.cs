using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdItemPrioritarioTests
  {
    // A line in the layout that LdItemPrioritario.IncluiDados reads: item, year, month, CodRmv.
    static string Linha(string ItCodigo, int Ano, int Mes, int CodRmv)
    {
      return ItCodigo.PadRight(6) + Ano.ToString("D10") + Mes.ToString("D10") + CodRmv.ToString("D10");
    }

    static int Linhas()
    {
      return Teste.Consulta("SELECT * FROM ldp_ld_item_prioritario WHERE ItCodigo='6IT001'").Rows.Count;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      LdItemPrioritario Item = new LdItemPrioritario();
      Assert.True(Item.IncluiDados(Teste.Linha("I", Linha("6IT001", 2026, 3, 61)), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      LdItemPrioritario Lida = new LdItemPrioritario { ItCodigo = "6IT001", Ano = 2026, Mes = 3, CodRmv = 61 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("6IT001", 2026, 3, 61), (Lida.ItCodigo, Lida.Ano, Lida.Mes, Lida.CodRmv));

      // The same line again goes through Modificar.
      Assert.True(Item.IncluiDados(Teste.Linha("A", Linha("6IT001", 2026, 3, 61)), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      // Another CodRmv on the same instance is a new row, looked up with the line's CodRmv.
      Assert.True(Item.IncluiDados(Teste.Linha("I", Linha("6IT001", 2026, 3, 62)), Teste.Banco));
      Assert.Equal(2, Linhas());
      Assert.Single(new LdItemPrioritario().Pesquisa("6IT001", 2026, 3, 62, Teste.Banco).Tables[0].Rows);

      // A "D" line deletes the row of its own CodRmv, not that of the line before.
      Assert.True(Item.IncluiDados(Teste.Linha("D", Linha("6IT001", 2026, 3, 61)), Teste.Banco));
      Assert.False(new LdItemPrioritario { ItCodigo = "6IT001", Ano = 2026, Mes = 3, CodRmv = 61 }.Localizar(Teste.Banco));
      Assert.Equal(1, Linhas());
      Assert.True(Item.IncluiDados(Teste.Linha("D", Linha("6IT001", 2026, 3, 62)), Teste.Banco));
      Assert.Equal(0, Linhas());
    }
  }
}
