/*
 * Exercises Incluir, Localizar, Modificar and Excluir of LdExtItNotaFisc without any import line.
 * The row in ldp_ld_ext_it_nota_fisc is keyed by establishment 501, note 5400001, series 5 and
 * sequence 540010.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdExtItNotaFiscTests
  {
    // An instance with the key of this test's row.
    static LdExtItNotaFisc Nota()
    {
      // The instance is built anew for each step, so every lookup starts from the key only.
      return new LdExtItNotaFisc { CodEstabel = "501", NrNotaFis = "5400001", Serie = "5", NrSeqFat = 540010 };
    }

    [Fact]
    public void IncluiLocalizaModificaEExclui()
    {
      LdExtItNotaFisc Item = Nota();
      Item.ItCodigo = "IT-54";
      Item.Cofins = 7.6m;
      Item.ROL = 1234.5678m;
      Item.Lucro = 321.25m;
      Item.DtEmisNota = new DateTime(2026, 3, 5);
      Item.TabPre = "TAB54";
      Item.PrecoTabela = 99.9m;
      Item.Armazenagem = 1.5m;
      Assert.True(Item.Incluir(Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      LdExtItNotaFisc Lido = Nota();
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("IT-54", 7.6m, 1234.5678m, 321.25m, new DateTime(2026, 3, 5), "TAB54", 99.9m, 1.5m), (Lido.ItCodigo, Lido.Cofins, Lido.ROL, Lido.Lucro, Lido.DtEmisNota, Lido.TabPre, Lido.PrecoTabela, Lido.Armazenagem));

      Lido.ItCodigo = "IT-55";
      Lido.Margem = 12.5m;
      Lido.TabPre = "TAB55";
      // Lido was filled by Localizar, and the check below expects the ROL stored by Incluir to
      // survive the change.
      Assert.True(Lido.Modificar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      LdExtItNotaFisc Alterado = Nota();
      Assert.True(Alterado.Localizar(Teste.Banco));
      Assert.Equal(("IT-55", 12.5m, "TAB55", 1234.5678m), (Alterado.ItCodigo, Alterado.Margem, Alterado.TabPre, Alterado.ROL));

      // Excluir is given only the key.
      Assert.True(Nota().Excluir(Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_ext_it_nota_fisc WHERE NrNotaFis='5400001'").Rows);
    }
  }
}
