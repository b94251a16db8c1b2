/*
 * Checks PrItPer's import of three unit values for an establishment, item and period through
 * insert, update and delete. Linha fixes the key, so each step changes only the values. They are
 * read back with the period given as a DateTime.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class PrItPerTests
  {
    // A line in the layout that PrItPer.IncluiDados reads (establishment 7E1, item 7IT-PRITPER,
    // period 31/03/2026).
    static string Linha(string MatM, string MobM, string GgfM)
    {
      // The key is 3 and 16 characters plus a ten-character date, then three values zero-padded to
      // 13, for 68 characters. "10.1234" keeps all four decimals when read back.
      return "7E1" + "7IT-PRITPER".PadRight(16) + "31/03/2026" + MatM.PadLeft(13, '0') + MobM.PadLeft(13, '0') + GgfM.PadLeft(13, '0');
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      PrItPer Preco = new PrItPer();
      Assert.True(Preco.IncluiDados(Teste.Linha("I", Linha("10.1234", "2.5", "0.75")), Teste.Banco), Preco.Erro.Count > 0 ? Preco.Erro[0].ToString() : "");

      PrItPer Lido = new PrItPer { CodEstabel = "7E1", ItCodigo = "7IT-PRITPER", Periodo = new DateTime(2026, 3, 31) };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal((10.1234m, 2.5m, 0.75m), (Lido.ValUnitMatM, Lido.ValUnitMobM, Lido.ValUnitGgfM));

      Assert.True(Preco.IncluiDados(Teste.Linha("A", Linha("11", "3.25", "1")), Teste.Banco), Preco.Erro.Count > 0 ? Preco.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      // Whole numbers such as "11" and "1" load as 11m and 1m, so the field needs no point.
      Assert.Equal((11m, 3.25m, 1m), (Lido.ValUnitMatM, Lido.ValUnitMobM, Lido.ValUnitGgfM));

      Assert.True(Preco.IncluiDados(Teste.Linha("D", Linha("0", "0", "0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_pr_it_per WHERE CodEstabel='7E1' AND ItCodigo='7IT-PRITPER'").Rows);
    }
  }
}
