/*
 * Keeps one management cost row of ldp_custo_gerencial, keyed by CodEstabel, ItCodigo and
 * DtValidadeIni, in its properties and writes it to the database named by Banco. Localizar reads
 * the row into DsCustoGerencial and copies its columns into the properties through
 * CarregaAtributos. Modificar depends on that DataSet, so Localizar must run first. Incluir,
 * Modificar and Excluir each pass through the private Validar and then send a parameterised
 * statement through the shared dbAcess object. IncluiDados reads a fixed-width text row and
 * chooses a delete, an insert or an update. Failures return false and leave their messages in
 * Erros.
 */
using System;
using System.Collections;
using System.Data;

namespace Tabelas
{
    public class CustoGerencial
    {
        //Variaveis
        // variavel que guarda codigo do SQL a ser executado na operacao do banco de dados
        private string Sql = "";

        // variavel que guarda objeto de acesso ao banco de dados
        private dba.DbAcesso dbAcess = new dba.DbAcesso();

        // variavel resultado do sql (tabela virtual)
        private DataSet DsCustoGerencial = new DataSet();

        /// <summary>
        /// Incluir, Modificar, Excluir, Validar and Localizar clear this on entry. Callers read it
        /// through Erro after a false result.
        /// </summary>
        private ArrayList Erros = new ArrayList(); // erros do programa
        private Util.Funcoes Funcoes = new Util.Funcoes(); // classe de funcoes

        private string _CodEstabel = "";
        private string _ItCodigo = "";
        /// <summary>
        /// Stays DateTime.MinValue until it is assigned, and that value is then used in every key
        /// lookup and statement.
        /// </summary>
        private DateTime _DtValidadeIni;
        private decimal _Custo = 0;

        //============================================================================= get_CodEstabel
        // codigo do estabelecimento
        public string CodEstabel
        {
            get
            {
            	return _CodEstabel;
            }
            set
            {
            	_CodEstabel = value;
            }
        }
        //============================================================================= get_ItCodigo
        public string ItCodigo
        {
            get
            {
            	return _ItCodigo;
            }
            set
            {
            	_ItCodigo = value;
            }
        }
        //============================================================================= get_DtValidadeIni
        // data inicial de validade do custo
        public DateTime DtValidadeIni
        {
            get
            {
            	return _DtValidadeIni;
            }
            set
            {
            	_DtValidadeIni = value;
            }
        }
        //============================================================================= get_custo
        public decimal Custo
        {
            get
            {
            	return _Custo;
            }
            set
            {
            	_Custo = value;
            }
        }
        //============================================================================= get_erro
        // retorna erros de execucao para o programador
        public ArrayList Erro
        {
            get
            {
            	return Erros;
            }
            // Replacing the list swaps the object that every method writes to, because they all
            // use Erros directly.
            set
            {
            	Erros = value;
            }
        }


        // insere dados na tabela ldp_custo_gerencial 

        public bool Incluir( string Banco )
        {
            // Validar("add") looks for an existing row with the same three keys and fails if it
            // finds one, so a duplicate never reaches the INSERT.
            Erros.Clear();
            // valida informacoes para gravar
            if( Validar( "add", Banco ) == false ) 
            {
                return false;
            }                        

            Sql = "INSERT INTO ldp_custo_gerencial (CodEstabel,ItCodigo,DtValidadeIni,Custo)" +
                                        "VALUES" +
                                        "(@CodEstabel,@ItCodigo,@DtValidadeIni,@Custo) ";

            // The values go through dbAcess as parameters rather than into the text, so quotes in
            // the codes need no escaping here, unlike the lookups in Validar and Localizar.
            dbAcess.addParam( "@CodEstabel",CodEstabel);
            dbAcess.addParam( "@ItCodigo",ItCodigo);
            dbAcess.addParam( "@DtValidadeIni",DtValidadeIni);
            dbAcess.addParam( "@Custo",Custo);

            dbAcess.execQueryUpdate( Sql, Banco );

            // Only the first dbAcess error is copied, with the method name in front. Validar
            // instead copies every one.
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "CustoGerencial.Incluir: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Incluir


        // altera dados na tabela ldp_custo_gerencial 

        public bool Modificar( string Banco )
        {
            // Validar("mod") only checks that the last Localizar left a row in DsCustoGerencial.
            // It does not compare that row's keys with the current properties.
            Erros.Clear();
            // valida informacoes para alterar
            if( Validar( "mod", Banco ) == false ) 
            {
                return false;
            }                        

            // Only Custo changes. The three key columns locate the row, so a key cannot be edited
            // here, and the new cost goes to whatever row matches the current property values.
            Sql = "UPDATE ldp_custo_gerencial SET Custo=@Custo " +
                 " WHERE CodEstabel=@CodEstabel AND ItCodigo=@ItCodigo AND DtValidadeIni=@DtValidadeIni";

            dbAcess.addParam( "@CodEstabel",CodEstabel);
            dbAcess.addParam( "@ItCodigo",ItCodigo);
            dbAcess.addParam( "@DtValidadeIni",DtValidadeIni);
            dbAcess.addParam( "@Custo",Custo);

            dbAcess.execQueryUpdate( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "CustoGerencial.Modificar: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Modificar


        // exclui dados na tabela ldp_custo_gerencial 

        public bool Excluir( string Banco )
        {
            // Status "del" matches neither branch in Validar, so this check always passes and the
            // DELETE runs whether or not the row exists.
            Erros.Clear();
            // valida informacoes para excluir
            if( Validar( "del", Banco ) == false ) 
            {
                return false;
            }     

                                
            // No @Custo parameter is added because the DELETE uses only the three keys.
            Sql = " DELETE FROM ldp_custo_gerencial " + 
                  " WHERE CodEstabel=@CodEstabel AND ItCodigo=@ItCodigo AND DtValidadeIni=@DtValidadeIni";

            dbAcess.addParam( "@CodEstabel",CodEstabel);
            dbAcess.addParam( "@ItCodigo",ItCodigo);
            dbAcess.addParam( "@DtValidadeIni",DtValidadeIni);

            dbAcess.execQueryUpdate( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "CustoGerencial.Excluir: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Excluir

        // validar dados na tabela ldp_custo_gerencial 

        private bool Validar( string Status, string Banco )
        {
            // Status "mod" needs the DataSet left by Localizar and "add" runs a duplicate query.
            // Any other value returns true without a check.
            Erros.Clear();
            DataSet Ds;

            // alterar
            if( Status == "mod" )
            {
                if( DsCustoGerencial.Tables.Count == 0 )
                {
                    Erros.Add( "CustoGerencial.Validar: " + "O Metodo Localizar deve ser executado antes do Modificar" );
                    return false;
                }
                if( DsCustoGerencial.Tables[0].Rows.Count == 0 )
                {
                    Erros.Add( "CustoGerencial.Validar: " + "CustoGerencial nao encontrado" );
                    return false;
                }
            }

            // incluir
            if( Status == "add" )
            {
                // verifica se ja existe
                Ds = new DataSet();

                // Built by concatenation, so single quotes are doubled: an ItCodigo of A'B is sent
                // as 'A''B'. A null code becomes an empty string instead of throwing.
                Sql = "SELECT CodEstabel FROM ldp_custo_gerencial " +
                      " WHERE CodEstabel='" + (CodEstabel ?? "").Replace("'", "''") + "' "+
                      "   AND ItCodigo='" + (ItCodigo ?? "").Replace("'", "''") + "' "+
                      "   AND DtValidadeIni='" + Funcoes.getDataSql(DtValidadeIni) + "' ";

                Ds = dbAcess.execSql( Sql, Banco );

                if( dbAcess.Erros.Count > 0 )
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;

                }
                // Tables[0] is read without checking Tables.Count, so this relies on execSql
                // returning a table whenever it reports no error.
                if( Ds.Tables[0].Rows.Count > 0 )
                {
                    Erros.Add( "CustoGerencial.Validar: " + "CustoGerencial ja cadastrado" );
                    return false;                    

                }
            }

            return true;

        }//final Validar

        // Localizar
        public bool Localizar( string Banco )
        {
            DsCustoGerencial.Clear();
            Erros.Clear();

            Sql = "SELECT * FROM ldp_custo_gerencial " +
                  " WHERE CodEstabel='" + (CodEstabel ?? "").Replace("'", "''") + "' "+
                  "   AND ItCodigo='" + (ItCodigo ?? "").Replace("'", "''") + "' "+
                  "   AND DtValidadeIni='" + Funcoes.getDataSql(DtValidadeIni) + "' ";

            // Storing the result here is what later lets Validar("mod") accept a Modificar.
            DsCustoGerencial = dbAcess.execSql( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "CustoGerencial.Localizar: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            // On success the properties are overwritten from the stored row, Custo included, so
            // values set before the call are lost.
            if( CarregaAtributos() == false )
            {
                return false;
            }

            return true;

        }//final Localizar


        // inclUI dados pelo DATAROW 
        public bool IncluiDados( DataRow drDados, string Banco )
        {

            // Dados layout is 0-2 CodEstabel, 3-8 ItCodigo, 9-18 the start date and 19-28 Custo,
            // so a full row has at least 29 characters. A row under 19 characters is reported in
            // Erro. Operacao "D" deletes by the three
            // key fields and ignores the cost.
            bool alterar = false;

            //Atribui valores para as variaveis    

            try
            {
                // Substring(0,3) takes characters 0 to 2. A shorter Dados throws
                // ArgumentOutOfRangeException, which the catch below turns into an Erro message.
                CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,3));
                ItCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,6));
                DtValidadeIni = Funcoes.convData( drDados["Dados"].ToString().Substring(9,10) );
            }
            catch( Exception exErro )
            {
                Erro.Clear();
                Erro.Add("Ext-CustoGerencial.IncluiDados: " + exErro.Message.ToString() );
                return false;
            }

            // se operacao = D = DELETE, exclui o custo e retorna
            if( drDados["Operacao"].ToString() == "D")
            {
                // A delete needs only the three keys, so Localizar is skipped and no cost is read.
                if( !Excluir(Banco) )
                {
                    return false;
                }

                return true;

            }

            // A false result just means the row is new and will be inserted. Its not-found message
            // stays in Erros until Incluir clears it.
            if( Localizar(Banco) )
            {
                alterar = true;
            }

            try
            {
                // Custo is read only after Localizar because CarregaAtributos overwrites all four
                // properties from the stored row, and reading it earlier would replace the file's
                // cost with the old one. For a 29-character Dados, Substring(19,10) takes
                // characters 19 to 28.
                Custo = Funcoes.getDec(drDados["Dados"].ToString().Substring(19,10));
            }
            catch( Exception exErro )
            {
                // Erro is not cleared here, so a not-found message from Localizar can stay ahead
                // of this one.
                Erro.Add("Ext-CustoGerencial.IncluiDados: " + exErro.Message.ToString() );
                return false;
            }

            if( !alterar )
            {
                if( !Incluir(Banco) )
                {
                    return false;
                }
            }
            else
            {
                if( !Modificar(Banco) )
                {
                    return false;
                }
            }

            return true;

        }//final IncluiDados

        //============================================================================= CarregaAtributos
        // carrega atributos da tabela ldp_custo_gerencial no DataSet DsCustoGerencial
        private bool CarregaAtributos()
        {

            // Both checks add the same message, so an empty DataSet and a query with no matching
            // row are treated alike.
            if( DsCustoGerencial.Tables.Count == 0 )
            {
                Erros.Add( "CustoGerencial.CarregaAtributos: " + "Nenhum registro foi encontrado" );
                return false;
            }
            if( DsCustoGerencial.Tables[0].Rows.Count == 0 )
            {
                Erros.Add( "CustoGerencial.CarregaAtributos: " + "Nenhum registro foi encontrado" );
                return false;
            }

            // Only the first row is read, and any further rows are ignored. If one column fails to
            // convert, the properties assigned before it keep their new values and false is
            // returned.
            try
            {
                // Atribui dados as variaveis da tela
                CodEstabel = Funcoes.getString( DsCustoGerencial.Tables[0].Rows[0]["CodEstabel"] );                                       
                ItCodigo = Funcoes.getString( DsCustoGerencial.Tables[0].Rows[0]["ItCodigo"] );                                       
                DtValidadeIni = Funcoes.convData( DsCustoGerencial.Tables[0].Rows[0]["DtValidadeIni"] );
                Custo = Funcoes.getDec( DsCustoGerencial.Tables[0].Rows[0]["Custo"] );
                                                                             
            }
            catch( Exception erro )
            {
                Erros.Add( "CustoGerencial.CarregaAtributos: " + erro.Message );
                return false;
            }

            return true;

        }//final CarregaAtributos
        
        
    }//final da classe CustoGerencial
}//final do namespace
