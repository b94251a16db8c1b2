/*
 * Keeps one row of ldp_ld_carteira_vendedor, keyed by the three columns CodVendedor, Periodo and
 * CodCliente, and adds, deletes or finds it through a DbAcesso instance. IncluiDados takes import
 * rows: it parses a fixed-width text into the three properties and then calls Excluir, or calls
 * Localizar and then Incluir when the row is absent. Incluir and Excluir each run Validar first.
 * The methods share the Erros list, which the Erro property exposes to callers.
 */
using System;
using System.Data;
//**************************************
//Classe LdCarteiraVendedor(Tabela: ldp_ld_carteira_vendedor)
//**************************************
using dba;
namespace Tabelas
{
    public class LdCarteiraVendedor
    {
        //Atributos de Banco de Dados
        private String Sql = "";
        /// <summary>
        /// One helper per instance; its Erros list is checked after each statement.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Result of the last Localizar or Pesquisa; CarregaAtributos reads its first row.
        /// </summary>
        private DataSet DsLdCarteiraVendedor = new DataSet();
        /// <summary>
        /// Messages of the latest operation; callers read or replace this list through Erro.
        /// </summary>
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();
        //Atributos
        private System.Int32 _CodVendedor;
        private System.Int32 _CodCliente;
        private System.DateTime _Periodo;

        /*
		Incluir
		*/
        public Boolean Incluir(String Banco)
        {
            Erros.Clear();
            // Validar with add looks for the same three values and blocks a duplicate insert.
            if (!Validar("add", Banco)) return false;
            Sql = "INSERT INTO ldp_ld_carteira_vendedor (" +
                   "CodVendedor," +
                   "Periodo," +
                   "CodCliente" +
                   ") " +
                   "     VALUES                 (" +
                   "@CodVendedor," +
                   "@Periodo," +
                   "@CodCliente) ";
            dbAcess.addParam("@CodVendedor", CodVendedor);
            dbAcess.addParam("@Periodo", Periodo);
            dbAcess.addParam("@CodCliente", CodCliente);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdCarteiraVendedor.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /*
		Excluir
		*/
        public Boolean Excluir(String Banco)
        {
            Erros.Clear();
            // Validar with del always passes, so the delete runs on the current properties.
            if (!Validar("del", Banco)) return false;
            Sql = " DELETE FROM ldp_ld_carteira_vendedor " +
                   " WHERE CodVendedor=@CodVendedor AND Periodo=@Periodo AND CodCliente=@CodCliente";
            dbAcess.addParam("@CodVendedor", CodVendedor);
            dbAcess.addParam("@Periodo", Periodo);
            dbAcess.addParam("@CodCliente", CodCliente);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdCarteiraVendedor.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /*
		Validar
		*/
        private Boolean Validar(String Status, String Banco)
        {
            // mod requires a loaded row, add requires the key to be free, and any other status
            // passes unchecked.
            Erros.Clear();
            DataSet Ds;
            if (Status == "mod")
            {
                /*Validações do Modificar*/
                if (DsLdCarteiraVendedor.Tables.Count == 0)
                {
                    Erros.Add("LdCarteiraVendedor.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }

                if (DsLdCarteiraVendedor.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdCarteiraVendedor.Validar: LdCarteiraVendedor nao encontrado");
                    return false;
                }
            }

            if (Status == "add")
            {
                /*Validações do Incluir*/
                Ds = new DataSet();
                // Periodo is formatted by Funcoes.getDataSqlN and quoted, while the two ints are
                // written as numbers, so no quote escaping is needed.
                Sql = "SELECT CodVendedor,Periodo,CodCliente FROM ldp_ld_carteira_vendedor " +
                       " WHERE CodVendedor=" + CodVendedor.ToString() + " AND Periodo='" + Funcoes.getDataSqlN(Periodo) + "' AND CodCliente=" + CodCliente.ToString() + " ";

                Ds = dbAcess.execSql(Sql, Banco);

                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                // A hit means all three values already exist together, so Incluir stops.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdCarteiraVendedor.Validar: LdCarteiraVendedor ja cadastrado");
                    return false;
                }
            }

            return true;
        }

        /*
		Pesquisa
		*/
        public DataSet Pesquisa(int codVendedor, DateTime periodo, int codCliente, String Banco)
        {
            Erros.Clear();
            // Filters on the same three columns but takes them as arguments instead of properties;
            // it does not load the properties and returns null on error.
            Sql = "SELECT CodVendedor,Periodo,CodCliente FROM ldp_ld_carteira_vendedor " +
                   " WHERE CodVendedor=" + codVendedor.ToString() + " AND Periodo='" + Funcoes.getDataSqlN(periodo) + "' AND CodCliente=" + codCliente.ToString() + " ";

            DsLdCarteiraVendedor = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdCarteiraVendedor.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            else
            {
                return DsLdCarteiraVendedor;
            }
        }

        /*
		Localizar
		*/
        public Boolean Localizar(String Banco)
        {
            DsLdCarteiraVendedor = new DataSet();
            Erros.Clear();
            // Concatenating the ints directly gives the same text as ToString() in Validar, so the
            // two queries search alike.
            Sql = "SELECT CodVendedor,Periodo,CodCliente FROM ldp_ld_carteira_vendedor " +
                   " WHERE CodVendedor=" + CodVendedor + " AND Periodo='" + Funcoes.getDataSqlN(Periodo) + "' AND CodCliente=" + CodCliente + " ";

            DsLdCarteiraVendedor = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdCarteiraVendedor.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            // Not finding a row returns false, which IncluiDados treats as the row being absent.
            if (!CarregaAtributos()) return false;
            return true;
        }


        /// <summary>
        /// Applies one import row. "Dados" is fixed-width: characters 0–9 hold the seller, 10–19
        /// the period and 20–29 the customer. A text shorter than 30 characters is reported in
        /// Erro. For example, with 10-character fields, seller 0000000012, a 10-character
        /// date and customer 0000000345, the row gives seller 12 and customer 345.
        /// </summary>
        public Boolean IncluiDados(DataRow drDados, String Banco)
        {

            // Records whether Localizar found the row, so that only absent rows are inserted;
            // applying the same import row twice therefore adds it once.
            bool Existe = false;

            try
            {
                CodVendedor = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 10));
                Periodo = Funcoes.convData(drDados["Dados"].ToString().Substring(10, 10));
                CodCliente = Funcoes.getInt(drDados["Dados"].ToString().Substring(20, 10));
            }
            catch (Exception e)
            {
                // The list is cleared here because no database method has run yet to clear it, so
                // old messages would otherwise remain.
                Erro.Clear();
                Erro.Add("LdCarteiraVendedor.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // The test is exact: only an uppercase D deletes, and any other value, including an
            // empty one or a lowercase d, takes the insert path.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                // Localizar also returns false on a database error, so that case goes on to
                // Incluir, whose own Validar then runs the duplicate check again.
                if (Localizar(Banco)) { Existe = true; }

                if (!Existe)
                {

                    if (!Incluir(Banco))
                    {
                        return false;
                    }
                }

            }

            return true;
        }

        /*
        Propriedades
        */
        /* 
        CodVendedor
        */
        public System.Int32 CodVendedor
        {
            get
            {
                return _CodVendedor;
            }
            set
            {
                _CodVendedor = value;
            }
        }
        /* 
        CodCliente
        */
        public System.Int32 CodCliente
        {
            get
            {
                return _CodCliente;
            }
            set
            {
                _CodCliente = value;
            }
        }
        /* 
        Periodo
        */
        public System.DateTime Periodo
        {
            get
            {
                return _Periodo;
            }
            set
            {
                _Periodo = value;
            }
        }
        /*
		Erros
		*/
        public System.Collections.ArrayList Erro
        {
            // Returns the same list the class writes to, so messages added later show up through
            // it.
            get
            {
                return Erros;
            }
            // Replacing the list redirects all later messages; a null list would make the next
            // Erros.Clear throw.
            set
            {
                Erros = value;
            }
        }

        /*
		CarregaAtributos
		*/
        private Boolean CarregaAtributos()
        {
            // Both empty cases add the same message, so Localizar reports a missing table and a
            // search with no hits alike.
            if (DsLdCarteiraVendedor.Tables.Count == 0)
            {
                Erros.Add("LdCarteiraVendedor.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsLdCarteiraVendedor.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdCarteiraVendedor.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try
            {
                // Only row 0 is copied; a missing column or a failed conversion is caught below,
                // leaving any properties set before it already overwritten.
                CodVendedor = Funcoes.getInt(DsLdCarteiraVendedor.Tables[0].Rows[0]["CodVendedor"]);
                Periodo = Funcoes.convData(DsLdCarteiraVendedor.Tables[0].Rows[0]["Periodo"]);
                CodCliente = Funcoes.getInt(DsLdCarteiraVendedor.Tables[0].Rows[0]["CodCliente"]);
            }
            catch (Exception Erro)
            {
                Erros.Add("LdCarteiraVendedor.CarregaAtributos: " + Erro.Message);
                return false;
            }
            return true;
        }


    }
}
